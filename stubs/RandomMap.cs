// Stand-in for the game engine's map API, which the engine hands to a map script. It is not the
// engine: it keeps the match that the host sets up, a seed, the map size, player locations and the
// areas by name. Every build and placement succeeds as asked, and each call that shapes the map or
// defines a trigger adds one line to Log. It solves no constraint, runs no trigger and draws nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public enum ElevationType { ELEVATION_HILL }

public enum mapLoaderGameModeTypes { eSkirmish, eRankedPvP, eUnrankedPvP }

public enum mapLoaderMapTypes { }

public enum mapMineSizes { eSmallMine, eMediumMine, eLargeMine, eHugeMine, eMaxMine }

public class RandomMap
{
   public static readonly List<string> Log = new List<string>();

   static (int Team, bool Human, string Civ)[] players = new (int, bool, string)[0];
   static float[,] locations = new float[1, 2];
   static readonly Dictionary<string, Area> areas = new Dictionary<string, Area>();
   static Random random = new Random(0);
   static float mapX = 1.0f, mapZ = 1.0f;

   // The host's part: players from 1 (player 0 is nature), a team of -1 for a spectator.
   public static void SetUpMatch(int seed, params (int Team, bool Human, string Civ)[] matchPlayers)
   {
      players = matchPlayers;
      locations = new float[players.Length + 1, 2];
      areas.Clear();
      Log.Clear();
      random = new Random(seed);
      mapX = mapZ = 1.0f;
   }

   internal static string F(float value) => value.ToString("0.###", CultureInfo.InvariantCulture);

   internal static void Register(Area area) => areas[area.Name] = area;

   public static int cNumberPlayers => players.Length + 1;
   public static int cNumberNonSpectatorPlayers => players.Count(p => p.Team >= 0);

   public static int GetPlayerTeam(int player) => players[player - 1].Team;
   public static bool IsPlayerHuman(int player) => players[player - 1].Human;
   public static bool IsPlayerSpectator(int player) => players[player - 1].Team < 0;
   public static string GetPlayerCiv(int player) => players[player - 1].Civ;
   public static int GetNumberPlayersOnTeam(int team) => players.Count(p => p.Team == team);

   public static int GetFirstPlayerOnTeam(int team)
   {
      for (int p = 1; p < cNumberPlayers; p++)
      {
         if (GetPlayerTeam(p) == team) { return p; }
      }
      return -1;
   }

   public static void PlacePlayer(int player, float xFraction, float zFraction)
   {
      locations[player, 0] = xFraction;
      locations[player, 1] = zFraction;
      Log.Add($"Player {player} placed at ({F(xFraction)}, {F(zFraction)})");
   }

   public static float PlayerLocXFraction(int player) => locations[player, 0];
   public static float PlayerLocZFraction(int player) => locations[player, 1];

   public static void SetMapSize(float xMeters, float zMeters)
   {
      mapX = xMeters;
      mapZ = zMeters;
      Log.Add($"Map size {F(xMeters)} x {F(zMeters)}");
   }

   // One tile is one square meter.
   public static float XFractionToMeters(float fraction) => fraction * mapX;
   public static float XMetersToFraction(float meters) => meters / mapX;
   public static float ZMetersToFraction(float meters) => meters / mapZ;
   public static float AreaTilesToFraction(float tiles) => tiles / (mapX * mapZ);
   public static float AreaFractionToTiles(float fraction) => fraction * mapX * mapZ;

   // Both bounds are included.
   public static int RandInt(int min, int max) => random.Next(min, max + 1);
   public static float RandFloat(float min, float max) => min + (float)random.NextDouble() * (max - min);

   public static Area FindArea(string name) => areas.TryGetValue(name, out Area area) ? area : null;

   public static void Info(string text) => Log.Add("Info: " + text);

   public static void SetStatusText(string text, float progress) => Log.Add($"Status '{text}' {F(progress)}");

   public static void SetMapElevationParameters(ElevationType type, float frequency, int octaves, float persistence, float variation)
   {
      Log.Add($"Elevation {type} {F(frequency)} {octaves} {F(persistence)} {F(variation)}");
   }

   public static void InitializeAsLandWithMix(string mix, float height, float variation)
   {
      Log.Add($"Land of mix '{mix}' at height {F(height)}, variation {F(variation)}");
   }

   public static void SetMapType(string type) => Log.Add($"Map type '{type}'");

   public static void GenerateNuggets(string type, Class avoid1, Class avoid2, Class avoid3, bool flag)
   {
      Log.Add($"Nuggets '{type}' avoiding [{avoid1.Name}, {avoid2.Name}, {avoid3.Name}] {flag}");
   }

   public static void CreateTrigger(string name, bool active, bool runImmediately, bool loop)
   {
      Log.Add($"Trigger '{name}' active {active}, run immediately {runImmediately}, loop {loop}");
   }

   public static void TriggerCondition_Timer(float minutes) => Log.Add($"   condition Timer {F(minutes)}");

   public static void TriggerCondition_PlayerUnitCount(int player, string unit, string op, int count)
   {
      Log.Add($"   condition PlayerUnitCount player {player} {unit} {op} {count}");
   }

   public static void TriggerCondition_PlayerResourceCount(int player, string resource, string op, int count)
   {
      Log.Add($"   condition PlayerResourceCount player {player} {resource} {op} {count}");
   }

   public static void TriggerEffect_GrantResources(int player, string resource, int amount)
   {
      Log.Add($"   effect GrantResources player {player} {resource} {amount}");
   }
}
