// The start: runs the game and reads typed lines, from a terminal or a file, until quit.
using System;

public static class Program
{
    public static void Main()
    {
        Console.WriteLine("commands: " + Host.Commands);
        Console.Write(Host.Start());
        string line;
        // Text after # is a comment.
        while ((line = Console.ReadLine()?.Split('#')[0].Trim()) != null && line != "quit")
        {
            if (line.Length == 0)
                continue;
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            try
            {
                Console.Write(Host.Run(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }
}
