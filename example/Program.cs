using System;
using UnityEngine;

/// <summary>
/// The start: loads the title, then runs one typed command per line until the input ends or the
/// game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Setup.Start();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                Commands.Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }
}
