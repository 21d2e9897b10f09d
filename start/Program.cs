using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene, starts the game with the title, then reads typed commands (see
/// Commands) one a line from standard input until its end or Application.Quit, running frames on
/// simulated time. What the program logs is printed as it happens; each command's own output
/// follows it.
/// </summary>
public static class Program
{
    public static void Main()
    {
        bool echo = Console.IsInputRedirected;
        SceneBuilder.Build();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (echo)
            {
                Console.WriteLine("> " + line);
            }
            string output = Commands.Run(line);
            Commands.TakeLog();
            if (output.Length > 0)
            {
                Console.WriteLine(output.TrimEnd());
            }
        }
    }
}
