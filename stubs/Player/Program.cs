// Stand-in for the Unity player's start: `dotnet run --project stubs/Player [--seed N] [--data DIR]`,
// then one step a line on standard input (see README).
using System;

namespace Player
{
    static class Program
    {
        static int Main(string[] args)
        {
            int? seed = null;
            string data = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
                else if (args[i] == "--data") data = args[i + 1];
            }
            Game game = new Game(Console.Out, seed, data);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    if (!game.Step(line)) break;
                }
                catch (FormatException e)
                {
                    Console.WriteLine("[error] " + e.Message);
                }
            }
            return 0;
        }
    }
}
