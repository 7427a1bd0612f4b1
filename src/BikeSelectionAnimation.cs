/*
 * Plays bike animations on whichever GameObject is passed in. Each method fetches that object's
 * legacy Animation component, sets one clip to half speed with ClampForever wrapping, and
 * cross-fades to it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BikeSelectionAnimation : MonoBehaviour
{
    
UIScript uiScript;
    public AnimationClip StandAnimation;
    public AnimationClip StartAnimation;
    public AnimationClip AccelAnimation;
    private Animation anim;

    public float AccelSpeed = 2;

    public void PlayerAnimate(GameObject pName)
    {
        anim = pName.GetComponent<Animation>();
        // The clip is looked up by name, so the target's Animation component must hold a clip with
        // that exact name. ClampForever keeps the last frame once the clip ends.
        anim[StartAnimation.name].speed = 0.5f;
        anim[StartAnimation.name].wrapMode = WrapMode.ClampForever;
        anim.CrossFade(StartAnimation.name);
      
    }
    public void PlayerStand(GameObject pName)
    {
        anim = pName.GetComponent<Animation>();
        anim[StandAnimation.name].speed = 0.5f;
        anim[StandAnimation.name].wrapMode = WrapMode.ClampForever;
        anim.CrossFade(StandAnimation.name);

    }
}
