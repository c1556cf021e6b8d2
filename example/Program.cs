// The example host: plays the engine's part for the game. It builds the scenes, runs frames at 30 a
// second without waiting in real time, and takes a person's commands from standard input.
using System;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Host.Launch();
            Console.WriteLine(Host.Help);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!Host.Run(line)) break;
            }
        }
    }
}
