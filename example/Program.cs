using System;
using System.Globalization;

// Plays the engine's part: sets up the match, calls the script's rmscript, then, when asked, its
// market manager for one team, and prints the log.
//
// dotnet run --project example -- PLAYERS MAPSIZE MAPRESOURCES GAMEMODE [TEAM SURPLUSAMOUNT NEEDAMOUNT SURPLUSDELTA NEEDDELTA INTERVAL]
//   PLAYERS: from player 1, comma-separated: a team followed by h (human) or a (AI), or s for a spectator.
public static class Program
{
   static readonly string[] civs = { "Greek", "Egyptian", "Norse" };

   public static int Main(string[] args)
   {
      if (args.Length != 4 && args.Length != 10)
      {
         Console.Error.WriteLine("usage: PLAYERS MAPSIZE MAPRESOURCES GAMEMODE [TEAM SURPLUSAMOUNT NEEDAMOUNT SURPLUSDELTA NEEDDELTA INTERVAL]");
         return 2;
      }

      string[] entries = args[0].Split(',');
      var players = new (int Team, bool Human, string Civ)[entries.Length];
      for (int i = 0; i < entries.Length; i++)
      {
         string entry = entries[i];
         bool spectator = entry == "s";
         int team = spectator ? -1 : int.Parse(entry.Substring(0, entry.Length - 1));
         players[i] = (team, spectator || entry.EndsWith("h"), civs[i % civs.Length]);
      }
      RandomMap.SetUpMatch(42, players);

      RMScript script = new RMScript();
      script.rmscript(default(mapLoaderMapTypes), 0, int.Parse(args[2]), 0, int.Parse(args[1]),
         Enum.Parse<mapLoaderGameModeTypes>(args[3]));

      if (args.Length == 10)
      {
         script.UtilsEC_AddMarketManager(int.Parse(args[4]), int.Parse(args[5]), int.Parse(args[6]), int.Parse(args[7]),
            int.Parse(args[8]), float.Parse(args[9], CultureInfo.InvariantCulture));
      }

      foreach (string line in RandomMap.Log)
      {
         Console.WriteLine(line);
      }
      return 0;
   }
}
