using System;

/// <summary>
/// The start: builds the scene, then carries out one typed command a line until the input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Commands commands = new Commands();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            commands.Execute(line);
        }
    }
}
