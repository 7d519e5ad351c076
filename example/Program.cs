using System;

namespace Example
{
    /// <summary>
    /// The start: runs the game's scripts as the engine would and reads commands from standard
    /// input, one a line (help lists them).
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Host.Start();
            Console.WriteLine("Game started (scene Home). Type help for the commands.");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                if (!Host.Execute(line))
                {
                    break;
                }
            }
        }
    }
}
