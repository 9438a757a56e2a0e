// Starts the game and reads the host's commands, one a line, from standard input; end of input quits.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Commands.StartGame();
        string line;
        while (!EngineLoop.pIsQuit && (line = Console.ReadLine()) != null)
        {
            Commands.Execute(line, Console.Out);
        }
        if (!EngineLoop.pIsQuit)
        {
            Application.Quit();
        }
    }
}
