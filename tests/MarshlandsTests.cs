using System.Collections.Generic;
using System.Linq;
using Xunit;

// The engine's stand-in keeps one match and one log, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MarshlandsTests
{
   /// <summary>
   /// Map resources is fixed at 1, so the per-player amounts come from row 1 of the resources
   /// table. Starting resources and formation are 0.
   /// </summary>
   static RMScript generate(mapLoaderGameModeTypes gameMode, int settingMapSize, params (int, bool, string)[] players)
   {
      RandomMap.SetUpMatch(7, players);
      RMScript script = new RMScript();
      script.rmscript(default(mapLoaderMapTypes), 0, 1, 0, settingMapSize, gameMode);
      return script;
   }

   /// <summary>
   /// Matches by prefix only, so a name given to placed also matches longer names: "Starting Gold"
   /// picks up "Starting Gold 1" and "Starting Gold 2".
   /// </summary>
   static List<string> lines(string start) => RandomMap.Log.Where(l => l.StartsWith(start)).ToList();

   // The counts of the "Placed N x 'name..." lines whose name starts so, in log order.
   static List<int> placed(string name) =>
      lines("Placed ").Where(l => l.Contains(" x '" + name)).Select(l => int.Parse(l.Split(' ')[1])).ToList();

   [Fact]
   public void OneVsOneMapIsGeneratedWithThePlayersOpposite()
   {
      generate(mapLoaderGameModeTypes.eSkirmish, 1, (0, true, "Greek"), (1, false, "Norse"));

      // Medium base 120 at the one-player-team scale, 1.25 times wider in x.
      Assert.Contains("Map size 150 x 120", RandomMap.Log);
      Assert.Contains("Land of mix 'Marshlands Marsh' at height 5, variation 0", RandomMap.Log);
      // Each team has one player, so each stands at the middle of its line, x 0.5. Team 0's player
      // 1 takes the high z side.
      Assert.Equal(new[] { "Player 1 placed at (0.5, 0.855)", "Player 2 placed at (0.5, 0.145)" }, lines("Player "));
      Assert.Single(lines("Area 'Bottom River'"), l => l.Contains("water 'Marsh Water', along (0.03, 0)-(0.03, 1)"));
      Assert.Single(lines("Area 'Top River'"), l => l.Contains("at (0.97, 0.5)"));
      // Player grouping areas and player forests both start with 'Player', and their class lists
      // tell them apart: one grouping and two forests for each of the two players.
      Assert.Equal(2, lines("Area 'Player").Count(l => l.Contains("classes [player]")));
      Assert.Equal(4, lines("Area 'Player").Count(l => l.Contains("classes [forest]")));
      Assert.NotEmpty(lines("Area 'Forest top"));
      Assert.Equal(new[] { 1, 1 }, placed("Starting Gold"));
      Assert.Equal(new[] { 1, 1 }, placed("Starting Stone"));
      Assert.Equal(2, lines("Area 'playerhuntables").Count);

      // 3 gold and 2 stone mines a player on resource row 1, the remainder to the first quadrants.
      Assert.Equal(new[] { 2, 2, 1, 1 }, placed("GoldMine Quad"));
      Assert.Equal(new[] { 1, 1, 1, 1 }, placed("StoneMine Quad"));
      // Row 1 gives each player 1 predator, 1 dangerous or herdable animal, 6 straggler trees and
      // 1 berry bush. The first two come as one line per player; the trees (12) and the bushes (2)
      // come in one line each.
      Assert.Equal(new[] { 1, 1 }, placed("predator"));
      Assert.Equal(new[] { 1, 1 }, placed("Dangerous Huntables Quad"));
      Assert.Equal(new[] { 12 }, placed("straggler tree"));
      Assert.Equal(new[] { 2 }, placed("BerryBush"));
      Assert.Single(lines("Nuggets 'Standard'"));
      Assert.Equal(new[] { 10 }, placed("Top Fish"));
      Assert.Equal(new[] { 60 }, placed("water plants bottom"));
      Assert.Equal("Info: Finished generating B02 Marshlands Map", RandomMap.Log.Last());
   }

   [Fact]
   public void TeamGamePlacesEachTeamOnItsSideAndLeavesTheSpectatorOut()
   {
      generate(mapLoaderGameModeTypes.eSkirmish, 2, (0, true, "Greek"), (1, false, "Norse"), (0, false, "Greek"),
         (1, false, "Egyptian"), (-1, true, "Greek"));

      // The spectator is not counted, so the largest team has two players. As in the 1v1 test, x
      // is 1.25 times z.
      Assert.Contains("Map size 187.5 x 150", RandomMap.Log);
      // Team 0 is placed before team 1, hence the order 1, 3, 2, 4. With two players on a team,
      // the line's ends sit at x 0.5 ± 0.2, so the line is 0.4 long, and the teams stand 0.38 off
      // the centre in z.
      Assert.Equal(new[] { "Player 1 placed at (0.3, 0.88)", "Player 3 placed at (0.7, 0.88)",
         "Player 2 placed at (0.3, 0.12)", "Player 4 placed at (0.7, 0.12)" }, lines("Player "));
      Assert.Empty(lines("Area 'Player5"));
      Assert.Equal(4, placed("Starting Gold").Count);
      // Three gold mines for each of the four non-spectator players, split over the quadrants.
      Assert.Equal(12, placed("GoldMine Quad").Sum());
      Assert.Equal(new[] { 16 }, placed("Top Fish"));
   }

   [Theory]
   [InlineData(mapLoaderGameModeTypes.eRankedPvP, 2, true)]
   [InlineData(mapLoaderGameModeTypes.eUnrankedPvP, 2, true)]
   [InlineData(mapLoaderGameModeTypes.eSkirmish, 2, false)]
   [InlineData(mapLoaderGameModeTypes.eRankedPvP, 4, false)]
   public void MinesKeepToTheBandBetweenThePlayersOnlyInOneVsOnePvP(mapLoaderGameModeTypes gameMode, int playerCount, bool banded)
   {
      // Teams alternate 0, 1, 0, 1, and only player 1 is human.
      var players = Enumerable.Range(0, playerCount).Select(i => (i % 2, i == 0, "Greek")).ToArray();
      generate(gameMode, 1, players);

      List<string> mines = lines("Placed ").Where(l => l.Contains("Mine Quad")).ToList();
      Assert.Equal(8, mines.Count);
      // The filter requires 'avoid z edges' to be the last constraint named, since the list closes
      // with ']'.
      Assert.All(mines, l => Assert.Equal(banded, l.Contains("avoid z edges]")));
   }

   [Fact]
   public void MarketManagerGivesEachAIPlayerOfTheTeamFiveTrades()
   {
      // Team 1 holds player 2, an AI Norse, and player 4, a human. Only player 2 gets triggers.
      RandomMap.SetUpMatch(7, (0, true, "Greek"), (1, false, "Norse"), (0, false, "Greek"), (1, true, "Egyptian"));
      new RMScript().UtilsEC_AddMarketManager(1, 1500, 200, -500, 300, 10.0f);

      // One looping trigger for each of the five trade pairs, named by player and pair.
      Assert.Equal(new[] { "food_TO_gold", "wood_TO_gold", "stone_TO_gold", "gold_TO_food", "gold_TO_wood" }
         .Select(pair => "Trigger 'UtilsEC_P2_START_" + pair + "' active True, run immediately False, loop True"), lines("Trigger"));
      Assert.Equal(new[] { 17, 24, 31, 38, 45 }.Select(t => "   condition Timer " + t), lines("   condition Timer"));
      // The last five lines belong to the gold_TO_wood trigger. It needs a market of the player's
      // civ, gold above the surplus amount and wood below the need amount. It then grants the
      // surplus delta in gold and the need delta in wood.
      Assert.Equal(new[] {
         "   condition PlayerUnitCount player 2 Norse_Bldg_Market > 0",
         "   condition PlayerResourceCount player 2 gold > 1500",
         "   condition PlayerResourceCount player 2 wood < 200",
         "   effect GrantResources player 2 gold -500",
         "   effect GrantResources player 2 wood 300" }, RandomMap.Log.Skip(RandomMap.Log.Count - 5));
   }

   [Theory]
   [InlineData(500, 300, "INVALID nSurplusDelta:[500]")]
   [InlineData(-500, -300, "INVALID nNeedDelta:[-300]")]
   public void MarketManagerRejectsADeltaOfTheWrongSign(int surplusDelta, int needDelta, string message)
   {
      RandomMap.SetUpMatch(7, (0, true, "Greek"), (1, false, "Norse"));
      new RMScript().UtilsEC_AddMarketManager(1, 1500, 200, surplusDelta, needDelta, 10.0f);

      Assert.Single(RandomMap.Log, l => l.StartsWith("Info: UtilsEC_AddMarketManager: " + message));
      // A rejected call creates no trigger at all.
      Assert.Empty(lines("Trigger"));
   }
}
