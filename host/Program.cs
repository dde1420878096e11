// The host: plays Unity's part. It builds each scene of the game in code, runs the frame loop on the
// simulated clock and reads commands, one a line, from standard input:
//   click NAME        clicks the active button whose object is NAME
//   link X,Y X,Y ...  a touch that goes down on the first board cell (held a little over a second),
//                     moves over the others, and lifts
//   wait SECONDS      runs the game for that long
//   show              prints the active buttons, the texts and the board
//   quit
// After each command it runs 5 simulated seconds of frames. Saves go to PERSISTENT_DATA_PATH.
using System;
using UnityEngine.StandIn;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            Scenes.Install();
            Engine.Open("MainMenu");
            Engine.Run(Commands.Settle);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                if (line == "quit") break;
                Console.WriteLine("> " + line);
                Console.Write(Commands.Do(line));
            }
        }
    }
}
