// The start: loads Splash as Unity would, then reads the player's commands from standard input (README).
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        Console.WriteLine("started; scene " + Application.loadedLevelName);
        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line.Trim());
            Console.WriteLine(Commands.Execute(line));
        }
    }
}
