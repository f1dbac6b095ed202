// The host program: keeps PlayerPrefs in a file, starts the game at its splash scene "Start", then
// runs typed commands from standard input, one a line, until `quit` or the game quits.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        PlayerPrefs.UseFile(Environment.GetEnvironmentVariable("ARGARBAGE_PREFS") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
        Game.Load("Start");
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            try { Console.Write(Game.Do(line)); }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }
    }
}
