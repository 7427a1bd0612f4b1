// The start: loads MainMenu, then reads one command a line from standard input, echoing each,
// until its end or Application.Quit.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
    static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Host.Run("load MainMenu");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Host.Run(line);
        }
    }
}
