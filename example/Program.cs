// Starts the game: registers both scenes, loads scene 0 and reads commands from standard input.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Scenes.Register();
        SceneManager.LoadScene(0);
        // As in the player, a frame runs before the first input and after each command.
        Player.Run(Player.FrameLength);
        Console.WriteLine("click PATH | type PATH TEXT | wait SECONDS | show [PATH] | quit");
        string line;
        while (!quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim() == "")
            {
                continue;
            }
            try
            {
                Console.Write(Host.Run(line));
                Player.Run(Player.FrameLength);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }
}
