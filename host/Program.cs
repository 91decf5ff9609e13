// The start: plays Unity's part for the game's scripts. It loads scene 0 and runs the commands read from
// standard input (see GameHost.Run); with no more input it runs frames a little longer and stops.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        GameHost.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") return 0;
            string output = GameHost.Run(line);
            if (output.Length > 0) Console.Write(output);
        }
        GameHost.Run("wait " + (Environment.GetEnvironmentVariable("GAME_TAIL_SECONDS") ?? "5"));
        return 0;
    }
}
