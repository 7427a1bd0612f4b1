// Stand-in for Unity's media and rendering types (audio, animation, renderer, textures, Resources):
// not Unity's code. Nothing is heard or drawn: each keeps the state that the scripts set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AnimationClip : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material { name = "Default-Material" };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public enum WrapMode { Default = 0, ClampForever = 8 }

    public class AnimationState
    {
        public string name;
        public float speed = 1;
        public WrapMode wrapMode;
    }

    public class Animation : Behaviour
    {
        readonly List<AnimationState> states = new List<AnimationState>();

        // Stand-in: the clip that CrossFade made the playing one.
        public string playingClip { get; private set; }

        public AnimationState this[string name]
        {
            get
            {
                var state = states.FirstOrDefault(s => s.name == name);
                if (state == null) states.Add(state = new AnimationState { name = name });
                return state;
            }
        }

        public void CrossFade(string animation) { playingClip = animation; }
    }

    public class Animator : Behaviour
    {
        // Stand-in: the state that Play started last.
        public string state { get; private set; }

        public void Play(string stateName) { state = stateName; }
    }

    public static class Resources
    {
        // A texture named after the file when Resources/<path>.png lies beside the program.
        public static Object Load(string path)
        {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) return null;
            return new Texture2D { name = Path.GetFileName(path) };
        }
    }

    public class GUIText : Behaviour { }

    public class NavMeshAgent : Behaviour { }
}
