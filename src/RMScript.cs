/*
 * Builds a marsh random map and supplies the placement helpers it uses, plus a market trade
 * manager for AI players. createMarshlandsMapShort drives generation: it creates the map classes
 * and shared constraints, carves two rivers along opposite x edges, places players and their
 * starting resources, then scatters forests, huntables, mines, predators, berries, fish and water
 * plants. Each helper turns a constraint list and a location into ObjectDef or Area placements.
 * setMarshlandsMapTerrain and the forest count read mapSizeArray, which setMarshlandsMapSizeArray
 * fills. The market manager instead registers timed triggers that take away a surplus resource and
 * grant a needed one.
 */
using System;
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
   // utilsEC -----------------------------------------------
   
   ////////////////////////////////////////////
   //  
   //  utilsEC_AddMarketManager
   //  
   //  input: nTEAM <int>                 required
   //         nCheckSurplusAmt <int>      required
   //         nCheckNeedAmt <int>         required
   //         nSurplusDelta <int>         required
   //         nNeedDelta <int>            required
   //         nBaseInterval <float>       required (base number of minutes between checks)
   //  output: none
   //
   //  !!! CANNOT be called from rminit or rmscript
   //  game mode: any
   //  
   //  Merely a pass-thru to the overloaded version of this function.
   //  
   ////////////////////////////////////////////
   public void UtilsEC_AddMarketManager(int nTEAM, int nCheckSurplusAmt, int nCheckNeedAmt, int nSurplusDelta, int nNeedDelta, float nBaseInterval)
   {
      // ref codes - See the index in the function directly below.
      for (int j = 1; j < cNumberPlayers; j++)  
         { if ((GetPlayerTeam(j) == nTEAM) && (!IsPlayerHuman(j))) { UtilsEC_AddMarketManager(nCheckSurplusAmt, nCheckNeedAmt, nSurplusDelta, nNeedDelta, nBaseInterval, j); } }   
   }


   ////////////////////////////////////////////
   //  
   //  utilsEC_AddMarketManager
   //  
   //  input: nCheckSurplusAmt <int>      required
   //         nCheckNeedAmt <int>         required
   //         nSurplusDelta <int>         required (Please overload as needed using the reference index below)
   //         nNeedDelta <int>            required
   //         nBaseInterval <float>       required (base number of minutes between checks)
   //         nPlayer <int>               required (for the specific player to impact)
   //  output: none
   //
   //  !!! CANNOT be called from rminit or rmscript
   //  game mode: any
   //  
   //  Handles all timing and logic for constraining and triggering resource trades on the market.
   //
   //  Puts a downward bias into the AI's trading that will prevent over-hoarding any single resource
   //  by checking for a surplus of one and a need below a certain threshold of another, then
   //  removing nSurplusDelta of the surplus and granting nNeedDelta of the need, flushing through
   //  the food -> wood -> stone -> gold list while the player still owns a market.
   //  
   ///////////////////////////////////////////
   public void UtilsEC_AddMarketManager(int nCheckSurplusAmt, int nCheckNeedAmt, int nSurplusDelta, int nNeedDelta, float nBaseInterval, int nPlayer)
   {            
      // Check for input error.
      if (nSurplusDelta > 0)
      {
         // The surplus delta is granted as-is, so it must be zero or negative to take resources
         // away. Zero passes both checks and yields triggers that change nothing. On bad input no
         // trigger is created for this player, and the team overload logs once per matching AI
         // player.
         Info("UtilsEC_AddMarketManager: INVALID nSurplusDelta:[" + nSurplusDelta +
              "] - this should be a negative number.");
         return;
      }
      // The need delta is also granted as-is, so a negative value would take away the resource the
      // player is short of. That is why it is rejected here.
      if (nNeedDelta < 0)
      {
         Info("UtilsEC_AddMarketManager: INVALID nNeedDelta:[" + nNeedDelta +
              "] - this should be a positive number.");
         return;
      }
      
      // refs for the following variable assignments:
      // Resource codes (affects -food -wood -stone +gold)     <int> == [1]-food, [2]-wood, [3]-stone, [4]-gold-vF, [5]-gold-vW
      // UtilsCH_GetPlayerCivUnitBySuffix (gets market name)   <string> - using suffix 'Bldg_Market' for all
      for (int j=1; j<6; j++)
      {
         // Defaults cover j == 1 (food to gold). The chain below remaps j 2 to 5, giving five
         // pairs: food, wood and stone each traded for gold, then gold for food and gold for wood.
         string tItem  = "food"; string tNeed = "gold";
         if (j == 2) { tItem = "wood";  tNeed = "gold"; } else
         if (j == 3) { tItem = "stone"; tNeed = "gold"; } else
         if (j == 4) { tItem = "gold";  tNeed = "food"; } else
         if (j == 5) { tItem = "gold";  tNeed = "wood"; }
         // The market name is looked up again on every pass with the same player and suffix, so
         // all five triggers test for the same building.
         string tMarketName = UtilsCH_GetPlayerCivUnitBySuffix(nPlayer, "Bldg_Market");
         // Trigger names are built only from the player number and the resource pair. Calling
         // again for the same player produces the same five names.
         string tEventName = "UtilsEC_P"+nPlayer+"_START_"+tItem+"_TO_"+tNeed;

         // One trigger is created per pair. The conditions and effects that follow are attached to
         // the trigger most recently created, so they must stay after this call.
         CreateTrigger(tEventName, true, false, true);

         // Checks are staggered by 7 per pair so the five trades do not fire together. With
         // nBaseInterval 10, pair 1 waits 17 and pair 5 waits 45, in the timer's units.
         TriggerCondition_Timer(nBaseInterval + (j*7f));

         // Trades only happen while the player owns at least one market.
         TriggerCondition_PlayerUnitCount(nPlayer, tMarketName, ">", 0);
         // Both resource tests are strict, so a stock exactly equal to nCheckSurplusAmt or
         // nCheckNeedAmt does not trigger the trade.
         TriggerCondition_PlayerResourceCount(nPlayer, tItem, ">",  nCheckSurplusAmt);
         TriggerCondition_PlayerResourceCount(nPlayer, tNeed, "<",  nCheckNeedAmt);
         // The surplus delta is zero or negative after validation, so this grant removes
         // resources. The next grant adds nNeedDelta of the needed one.
         TriggerEffect_GrantResources(nPlayer, tItem, nSurplusDelta);
         TriggerEffect_GrantResources(nPlayer, tNeed, nNeedDelta);
      }
   }
   
   /// <summary>
   /// Scales the four base map sizes (small, medium, large, huge) by a factor chosen from the
   /// largest team size. Results are stored in mapSizeArray, indexed 0 to 3.
   /// </summary>
   private void setMarshlandsMapSizeArray(int maxTeam)
   {
      // Any maxTeam outside 1 to 4 leaves the scale at 1.0, so the base sizes are used unchanged.
      float rmScale = 1.0f;
      
      // Calculate the scale factor based on the number of teams.
      switch (maxTeam)
      {
         case 1:
            rmScale = marshlandsMapSizeScaleTeamOfOne;
            break;
         case 2:
            rmScale = marshlandsMapSizeScaleTeamOfTwo;
            break;
         case 3:
            rmScale = marshlandsMapSizeScaleTeamOfThree;
            break;
         case 4:
            rmScale = marshlandsMapSizeScaleTeamOfFour;
            break;
      }
      
      // The cast truncates toward zero. For example, a base of 101 with a scale of 1.5 gives 151.5
      // and stores 151.
      mapSizeArray = new int[4] {
         (int)(marshlandsMapSizeBaseSmall * rmScale),
         (int)(marshlandsMapSizeBaseMedium * rmScale),
         (int)(marshlandsMapSizeBaseLarge * rmScale),
         (int)(marshlandsMapSizeBaseHuge * rmScale)
      };
   }
   
   /// <summary>
   /// With exactly one player on each of teams 0 and 1, player IDs 1 and 2 get fixed spots. Every
   /// other layout goes through the linear placement helper.
   /// </summary>
   private void placeMapPlayersMarshlands(int settingFormation, int settingMapSize, mapLoaderGameModeTypes gameMode)
   {
      if (GetNumberPlayersOnTeam(0) == 1 && GetNumberPlayersOnTeam(1) == 1)
      {
         // Both players sit on the x midline at opposite ends in z: player 1 at z 0.855 and player
         // 2 at z 0.145, each 0.355 from the centre.
         PlacePlayer(1, 0.5f, 0.855f);
         PlacePlayer(2, 0.5f, 0.145f);
      }
      else
      {
         placeMapPlayersLinear(0.5f, 0.5f, 0.0f, 0.38f, 0.4f, 0.0f, 0.0f, 0.0f);
      }
      
      // This runs after both branches, so it is called exactly once whichever layout was used.
      placeStartingGroupings();
      
      // Constraint to avoid player starting resources by a certain distance.
      // Also defines town-maker parameters.
      createStartingResourceConstraints(7.0f, cStartingResourcesGoldVsStone);
   }
   
   /// <summary>
   /// Reads mapSizeArray[1], the medium entry, whatever size setting was chosen.
   /// setMarshlandsMapSizeArray must have run first. The first dimension is 1.25 times the second;
   /// a medium entry of 400 gives 500 by 400.
   /// </summary>
   private void setMarshlandsMapTerrain()
   {
      // Map Size.
      SetMapSize(mapSizeArray[1] * 1.25f, mapSizeArray[1]);
      
      // Terrain textures.
      List<string> baseTerrains = new List<string> { "Marshlands Marsh" };
      // The list holds a single terrain name, so that name is the only candidate offered.
      GetRandomTerrain(false, baseTerrains);
      
      // Elevation.
      SetMapElevationParameters(ElevationType.ELEVATION_HILL, 0.01f, 7, 0.5f, 8.0f);

      // Base Terrain.
      InitializeAsLandWithMix(baseMix, 5.0f, 0.0f);
      
      // Type declarations
      SetMapType("grass");
      // Both map types are declared, "grass" first and then "land".
      SetMapType("land");
   }

   /// <summary>
   /// Generates the whole map in stages. Classes and constraints come first, then players and
   /// starting resources, then forests, player huntables, quadrant mines, the remaining wildlife
   /// and plants, fish, and water plants. The status text advances between stages.
   /// </summary>
   void createMarshlandsMapShort
      (mapLoaderMapTypes settingMapType, int[,] mapResourcesTable, int settingStartingResources,
      int settingMapResources, int settingFormation, int settingMapSize, mapLoaderGameModeTypes gameMode)
   {
      // The classes are created before the constraints and lists below, which refer to class
      // fields such as mClassPlayer.
      createRandomMapClasses();
      createMapConstraints(5.0f, cAvoidHillDist, 10.0f, 100.0f, 70.0f, 60.0f, 10.0f, 30.0f,
         30.0f, 50.0f, cFishVsFishDist, 10.0f, 60.0f, cAvoidHillDist, 75.0f, 25.0f, 10.0f,
         cPredatorVsPredatorDist, 5.0f, 2.0f, 75.0f, settingMapSize);
      
      // Keeps stone mines at least 6 from objects of type "MineGold". It is added only to the
      // stone mine list, so stone placed after gold spaces itself from the gold.
      Constraint goldVStoneConstraint = new TypeDistanceConstraint("gold v stone", "MineGold", 6.0f);
      // Keeps fish 0.01 away from "Land" terrain, so fish stay off the shoreline.
      Constraint fishAvoidShoreConstraint = new TerrainDistanceConstraint("fish Avoid Shore", "Land", true, 0.01f);
      
      //// Rivers.
      float riverStartX = 0.03f;
      float riverStartZ = 0.0f;
      float riverEndX = 0.03f;
      float riverEndZ = 1.0f;
      float river2StartX = 0.97f;
      float river2StartZ = 0.0f;
      float river2EndX = 0.97f;
      float river2EndZ = 1.0f;
      List<InfluenceSegment> riverInfluenceSegmentsList = new List<InfluenceSegment>();
      riverInfluenceSegmentsList.Add(new InfluenceSegment(riverStartX, riverStartZ, riverEndX, riverEndZ));
      List<InfluenceSegment> riverInfluenceSegmentsList2 = new List<InfluenceSegment>();
      riverInfluenceSegmentsList2.Add(new InfluenceSegment(river2StartX, river2StartZ, river2EndX, river2EndZ));
      // Both segments run the whole map in z, the first at x 0.03 and the second at x 0.97, so
      // the two rivers sit along opposite edges of the map.
      createRiver(null, "Bottom River", 0.09f, 0.09f, waterType, 3.0f, 0.75f, 25, 0.03f, 0.5f, riverInfluenceSegmentsList, null, 2.65f);
      createRiver(null, "Top River", 0.09f, 0.09f, waterType, 3.0f, 0.75f, 25, 0.97f, 0.5f, riverInfluenceSegmentsList2, null, 2.65f);

      // Deer Herds
      Constraint deerAvoidPlayerConstraint = new ClassDistanceConstraint("deer avoid player", mClassPlayer, 30);
      // Used only for the per-player huntables: herds keep 30 from player areas and 30 from other
      // objects of huntableType.
      Constraint nearPlayerDeerVsDeer = new TypeDistanceConstraint("near player deer v deer", huntableType, 30);

      // Box inset 10 meters from every map edge, converted separately for x and z because the map
      // is not square. It is used in forestConstraints3.
      Constraint avoidEdgeConstraint = new BoxConstraint("forest v edge", 0+RandomMap.XMetersToFraction(10), 0+RandomMap.ZMetersToFraction(10),
                                                       1-RandomMap.XMetersToFraction(10), 1-RandomMap.ZMetersToFraction(10));
      avoidEdgeConstraint.SetBufferDistance(4.0f);
      
      List<Constraint> forestConstraints = new List<Constraint>();
      forestConstraints.Add(mFarPlayerConstraint);
      forestConstraints.Add(mCliffVscliff);
      
      List<Constraint> forestConstraints2P = new List<Constraint>();
      forestConstraints2P.Add(mCliffVscliff);
      forestConstraints2P.Add(mFarPlayerConstraint);
      
      List<Constraint> primaryTreeConstraints = new List<Constraint>();
      primaryTreeConstraints.Add(mCliffVscliff);
      primaryTreeConstraints.Add(mFarPlayerConstraint);

      List<Constraint> forestConstraints3 = new List<Constraint>();
      forestConstraints3.Add(mAvoidAll);
      forestConstraints3.Add(mForestAvoidWater);
      forestConstraints3.Add(mAvoidCliff);
      forestConstraints3.Add(mBigForestVsBigForest);
      forestConstraints3.Add(mForestVsResources);
      forestConstraints3.Add(mForestPlayerGroupingConstraint);
      forestConstraints3.Add(mPlayerConstraint);
      forestConstraints3.Add(avoidEdgeConstraint);

      List<Constraint> forestConstraints4 = new List<Constraint>();
      forestConstraints4.Add(mAvoidAll);
      forestConstraints4.Add(mForestAvoidCliff);
      forestConstraints4.Add(mForestAvoidWater);
      forestConstraints4.Add(mForestVsForest);
      forestConstraints4.Add(mForestVsResources);
      forestConstraints4.Add(mPlayerConstraint);
      forestConstraints4.Add(mAvoidCliff);
      
      List<Constraint> primaryGoldMineConstraints = new List<Constraint>();
      primaryGoldMineConstraints.Add(mAvoidAll);
      primaryGoldMineConstraints.Add(mMinesAvoidPlayers);
      primaryGoldMineConstraints.Add(mGoldVsGold);
      primaryGoldMineConstraints.Add(mAvoidWater);
      primaryGoldMineConstraints.Add(mShortAvoidCliff);
      primaryGoldMineConstraints.Add(mAvoidForest);

      List<Constraint> primaryStoneMineConstraints = new List<Constraint>();
      primaryStoneMineConstraints.Add(mAvoidAll);
      primaryStoneMineConstraints.Add(mMinesAvoidPlayers);
      primaryStoneMineConstraints.Add(mStoneVsStone);
      primaryStoneMineConstraints.Add(mAvoidWater);
      primaryStoneMineConstraints.Add(mShortAvoidCliff);
      primaryStoneMineConstraints.Add(goldVStoneConstraint);
      primaryStoneMineConstraints.Add(mAvoidForest);
      
      List<Constraint> huntableConstraints = new List<Constraint>();
      huntableConstraints.Add(mDeerVsDeer);
      huntableConstraints.Add(mDeerVsGold);
      huntableConstraints.Add(mDeerVsStone);
      huntableConstraints.Add(mDeerVsTree);
      huntableConstraints.Add(mAvoidWater);
      huntableConstraints.Add(mShortAvoidCliff);
      huntableConstraints.Add(mDeerPlayerGroupingConstraint);
      
      List<Constraint> predatorConstraints = new List<Constraint>();
      predatorConstraints.Add(mAvoidAll);
      predatorConstraints.Add(mAvoidWater);
      predatorConstraints.Add(mPredatorVsPredator);
      predatorConstraints.Add(mPredatorVsForest);
      predatorConstraints.Add(mFarPlayerConstraint);
      predatorConstraints.Add(mShortAvoidCliff);
      
      List<Constraint> dangerousHuntableConstraints = new List<Constraint>();
      dangerousHuntableConstraints.Add(mAvoidAll);
      dangerousHuntableConstraints.Add(mAvoidWater);
      dangerousHuntableConstraints.Add(mDangerousVsDangerous);
      dangerousHuntableConstraints.Add(mDangerousVsForest);
      dangerousHuntableConstraints.Add(mFarPlayerConstraint);
      dangerousHuntableConstraints.Add(mShortAvoidCliff);
      
      List<Constraint> stragglerTreeConstraints = new List<Constraint>();
      stragglerTreeConstraints.Add(mAvoidAll);
      stragglerTreeConstraints.Add(mAvoidWater);
      stragglerTreeConstraints.Add(mMediumPlayerConstraint);
      
      List<Constraint> berryConstraints = new List<Constraint>();
      berryConstraints.Add(mAvoidAll);
      berryConstraints.Add(mAvoidWater);
      berryConstraints.Add(mBerryVsBerry);
      berryConstraints.Add(mBerryVsForest);
      berryConstraints.Add(mFarPlayerConstraint);
      berryConstraints.Add(mShortAvoidCliff);

      List<Constraint> wastrelConstraints = new List<Constraint>();
      wastrelConstraints.Add(mAvoidAll);
      wastrelConstraints.Add(mPlayerConstraint);
      wastrelConstraints.Add(mAvoidCliff);

      List<Constraint> skirmishHuntableConstraints = new List<Constraint>();
      skirmishHuntableConstraints.Add(mAvoidAll);
      skirmishHuntableConstraints.Add(nearPlayerDeerVsDeer);
      skirmishHuntableConstraints.Add(deerAvoidPlayerConstraint);
      skirmishHuntableConstraints.Add(mAvoidWater);
      skirmishHuntableConstraints.Add(mDeerVsTree);

      List<Constraint> fishConstraints = new List<Constraint>();
      fishConstraints.Add(mFishVsFish);
      fishConstraints.Add(mFishAvoidEdgeOfMap);
      fishConstraints.Add(fishAvoidShoreConstraint);
      
      // Progress goes through 0.3, 0.6, 0.7 and 0.8 as the stages complete. The text itself is
      // left empty.
      RandomMap.SetStatusText("", 0.3f);
      
      // Players must be placed before the player forests, starting resources and the per-player
      // huntables, which refer to player areas and locations.
      placeMapPlayersMarshlands(settingFormation, settingMapSize, gameMode);
      
      createPlayerForests(settingMapResources, null);
      
      //Placing Starting Resources
      primaryGoldMineConstraints.Add(mFarPlayerConstraint);
      // mFarPlayerConstraint was added to the gold list just above, before any quadrant gold mine
      // is placed. The stone list never receives it.
      placeStartingResources(settingMapResources);
          
      // For PvP games with at most two non-spectator players, mines are also confined between the
      // z positions of the first player on team 0 and the first player on team 1. This keeps them
      // in the band between the two bases.
      if (cNumberNonSpectatorPlayers <= 2)
      {
         if ((gameMode == mapLoaderGameModeTypes.eRankedPvP) || (gameMode == mapLoaderGameModeTypes.eUnrankedPvP))
         {
            // x runs from 0.001 to 0.99, so the box limits mines almost only in z.
            Constraint avoidZEdges = new BoxConstraint("avoid z edges", .001f, PlayerLocZFraction(GetFirstPlayerOnTeam(0)),
                                                               .99f, PlayerLocZFraction(GetFirstPlayerOnTeam(1)));
         
            primaryGoldMineConstraints.Add(avoidZEdges);
            primaryStoneMineConstraints.Add(avoidZEdges);
         }
      }

      RandomMap.SetStatusText("", 0.6f);

      
      //Forests.
      int forestAreaCount = mapSizeArray[settingMapSize] / (18 - settingMapSize);
      int failedAttempts = 0;
      int forestIndex = 0;
      int forestSpawner = 0;
      float xLocForest, zLocForest;
      // Full coherency is passed to every forest built below.
      float forestCoherency = 1.0f;
      
      //Top

      while (forestIndex < forestAreaCount/2)
      {

         // z is drawn from 1 - x up to 1, so each point lies on or above the line x + z = 1. Top
         // forests therefore fill the upper-right triangle of the map.
         xLocForest = RandFloat(0.0f,1.0f);
         zLocForest = RandFloat(1.0f-xLocForest,1.0f);

        // After 100 failures no more forests are attempted. The index still advances on every
        // pass, so the loop ends without placing the rest.
        if (failedAttempts < 100)
        {
         // Forest area runs from 125 + 20 * size to 250 + 20 * size tiles. For size 2 that is 165
         // to 290 tiles.
         if (createSingleForest(forestConstraints4, "Forest top " + forestSpawner, AreaTilesToFraction(125+(20*settingMapSize)), AreaTilesToFraction(250+(20*settingMapSize)), forestType, forestCoherency, 0.0f, 0.0f, 2, 4, 5.0f, 20.0f, 0.15f, 4, xLocForest, zLocForest) == false)
         {
            // A failure is undone by this decrement and the increment below, so only successful
            // forests count toward the half total.
            forestIndex--;
            failedAttempts++;
         }

         }

         forestIndex++;
         // The spawner advances on every pass, including failures, so each attempt gets a new area
         // name.
         forestSpawner++;
      }

      // Bottom

      failedAttempts = 0;
      // The bottom half keeps its own counters. failedAttempts was reset above, so failures in the
      // top half do not cut this one short.
      int forestIndexLower = 0;
      int forestSpawnerLower = 0;
      while (forestIndexLower < forestAreaCount/2)
      {

         xLocForest = RandFloat(0.0f,1.0f);
         // z is drawn from 0 up to 1 - x, so points lie on or below the diagonal. This is the
         // lower-left triangle, the complement of the top loop's region.
         zLocForest = RandFloat(0.0f,1.0f-xLocForest);

        if (failedAttempts < 100)
        {
         if (createSingleForest(forestConstraints4, "Forest bottom " + forestSpawnerLower, AreaTilesToFraction(125+(20*settingMapSize)), AreaTilesToFraction(250+(20*settingMapSize)), forestType, forestCoherency, 0.0f, 0.0f, 2, 4, 5.0f, 20.0f, 0.15f, 4, xLocForest, zLocForest) == false)
         {
            // As in the top loop, a failure cancels its own increment. Once 100 failures are
            // reached, the remaining passes just run out the count.
            forestIndexLower--;
            failedAttempts++;
         }

         }

         forestIndexLower++;
         forestSpawnerLower++;
      }

      

      //playerhuntables

      for (int p=1; p<cNumberPlayers; p++)
      {
         
         // Spectators get no starting herd; every other player gets one herd within 40 of their
         // own area.
         if (IsPlayerSpectator(p) == false)
         {
            // Looks up the area named "Player" plus the player number and keeps the herd within 40
            // of it.
            AreaMaxDistanceConstraint playerMaxDistanceConstraint = new AreaMaxDistanceConstraint("player max" + p, RandomMap.FindArea("Player" + p), 40.0f);
            skirmishHuntableConstraints.Add(playerMaxDistanceConstraint);
            // The location is -1, -1, so no location is set on the herd area. The 40-meter jitter
            // distance only applies when a location is given, and the constraints alone decide
            // where it goes.
            createSkirmishHuntables(skirmishHuntableConstraints, "playerhuntables" + p, 1, suggestedHuntableNum, suggestedHuntableNum + 2, XMetersToFraction(40.0f), -1.0f, -1.0f);
            // The per-player constraint is removed straight after use. Otherwise the next player's
            // herd would also have to stay within 40 of this player.
            skirmishHuntableConstraints.Remove(playerMaxDistanceConstraint);
         }
      }

      RandomMap.SetStatusText("", 0.7f);
      
      // Column 5 of the resource table, times the non-spectator count, gives the total gold. The
      // quadrant helper splits it across four centres at 0.25 or 0.75 in each axis.
      PlaceResourceInQuadrants(GetResourcePerPlayerFromTable(mapResourcesTable, settingMapResources, 5),

         ((xDir, zDir, index, count) => {
            // Each quadrant places around its centre at 0.5 + 0.25 * direction, within 0.24 of the
            // map width. eMaxMine is not one of the lookup's named sizes, so the mine prefab falls
            // to the lookup's default.
            createGoldMine(primaryGoldMineConstraints, string.Format("GoldMine Quad: {0}", index), count, 0.0f, 0.24f, 0.5f + 0.25f * xDir, 0.5f + 0.25f * zDir, mapMineSizes.eMaxMine);
         }
      ));
      
      // Stone uses column 7 and the same quadrant centres as gold. It comes after gold so
      // goldVStoneConstraint can space stone from gold already placed.
      PlaceResourceInQuadrants(GetResourcePerPlayerFromTable(mapResourcesTable, settingMapResources, 7),

         ((xDir, zDir, index, count) => {
            createStoneMine(primaryStoneMineConstraints, string.Format("StoneMine Quad: {0}", index), count, 0.0f, 0.24f, 0.5f + 0.25f * xDir, 0.5f + 0.25f * zDir, mapMineSizes.eMaxMine);
         }
      ));
      
      RandomMap.SetStatusText("", 0.8f);

      // Fancier Deer Placement by Quadrant
      float xLocHuntFancierDeer, zLocHuntFancierDeer;

      // Upper Right
      failedAttempts = 0;
      int huntableIndexFancierDeer = 0;
      int huntableSpawnerFancierDeer = 0;
      // Column 2 times the player count is split between two halves, less one herd per
      // non-spectator player in each half. With 4 per player and 2 players: 8 / 2 - 2 = 2 herds
      // per half. A result of zero or less skips the loop.
      int maxHuntablesFancierDeer = GetResourcePerPlayerFromTable(mapResourcesTable, settingMapResources, 2);

      while (huntableIndexFancierDeer < maxHuntablesFancierDeer/2 - cNumberNonSpectatorPlayers)
      {

         xLocHuntFancierDeer = RandFloat(0.0f,1.0f);
         // Same upper-right triangle as the top forests.
         zLocHuntFancierDeer = RandFloat(1.0f-xLocHuntFancierDeer,1.0f);
         // After 100 failures the loop stops trying and just runs out the count.
         if (failedAttempts < 100)
            {
            // Distance 0 means no jitter around the random point. A return of 0 herds counts as a
            // failure, and its decrement cancels the increment below.
            if (createSkirmishHuntables(huntableConstraints, "Huntables top " + huntableSpawnerFancierDeer, 1, suggestedHuntableNum, suggestedHuntableNum + 2, 0, xLocHuntFancierDeer, zLocHuntFancierDeer) == 0)
               {
                  huntableIndexFancierDeer--;
                  failedAttempts++;
               }
            }

         huntableIndexFancierDeer++;
         huntableSpawnerFancierDeer++;
      }

      // Lower Left
      failedAttempts = 0;
      int huntableIndexLowerFancierDeer = 0;
      int huntableSpawnerLowerFancierDeer = 0;
      // The lower half uses the same count as the upper half, with fresh counters and a reset
      // failure limit.
      while (huntableIndexLowerFancierDeer < maxHuntablesFancierDeer/2 - cNumberNonSpectatorPlayers)
      {

         xLocHuntFancierDeer = RandFloat(0.0f,1.0f);
         // Lower-left triangle, below the x + z = 1 diagonal.
         zLocHuntFancierDeer = RandFloat(0.0f,1.0f-xLocHuntFancierDeer);

         if (failedAttempts < 100)
         {
            if (createSkirmishHuntables(huntableConstraints, "Huntables bottom " + huntableSpawnerLowerFancierDeer, 1, suggestedHuntableNum, suggestedHuntableNum + 2, 0, xLocHuntFancierDeer, zLocHuntFancierDeer) == 0)
               {
                  huntableIndexLowerFancierDeer--;
                  failedAttempts++;
               }
         }

         huntableIndexLowerFancierDeer++;
         huntableSpawnerLowerFancierDeer++;
      }
      
      // Column 3 gives the number of predator placements. All are made from the map centre within
      // half the map width, and each places a group of suggestedPredatorNum.
      createPredators(predatorConstraints, "predator", GetResourcePerPlayerFromTable(mapResourcesTable, settingMapResources, 3), 1, suggestedPredatorNum, 0.0f, 0.5f, 0.5f, 0.5f);
        
      // Column 4 gives the dangerous or herdable total, split across the same four quadrant
      // centres as the mines.
      PlaceResourceInQuadrants(GetResourcePerPlayerFromTable(mapResourcesTable, settingMapResources, 4),

         ((xDir, zDir, index, count) => {
            createDangerousOrHerdables(dangerousHuntableConstraints, string.Format("Dangerous Huntables Quad: {0}", index), count, 0.0f, 0.24f, 0.5f + 0.25f * xDir, 0.5f + 0.25f * zDir);
         }
      ));
      
      // Column 0 gives the straggler tree placements and column 1 the berry placements. Both are
      // made from the map centre within half the map width.
      createStragglerTrees(stragglerTreeConstraints, "straggler tree", GetResourcePerPlayerFromTable(mapResourcesTable, settingMapResources, 0), 0.0f, 0.5f, 0.5f, 0.5f);
      // Each berry placement is a cluster of 4 bushes.
      createBerryTrees(berryConstraints, "BerryBush", GetResourcePerPlayerFromTable(mapResourcesTable, settingMapResources, 1), 4, 0.0f, 0.5f, 0.5f, 0.5f);

      GenerateNuggets("Standard", mClassPlayer, mQuestTargetClass, mClassCliff, true);

      // Top and Bottom fish are fixed in their own hemispheres..
      createWaterFish(fishConstraints, "Top Fish", 4 + 3 * cNumberNonSpectatorPlayers, 0.0f, 0.3f, 1.0f, 0.5f);
      createWaterFish(fishConstraints, "Bottom Fish", 4 + 3 * cNumberNonSpectatorPlayers, 0.0f, 0.3f, 0.0f, 0.5f);

      // The two boxes split the map at x 0.5, so each plant set stays on its own river's side.
      Constraint topWaterPlantConstraint = new BoxConstraint("top plant box constraint", 0.5f, 0.0f, 1.0f, 1.0f);
      Constraint botWaterPlantConstraint = new BoxConstraint("bot plant bot constraint", 0.0f, 0.0f, 0.5f, 1.0f);
      // Plants keep a distance of 1 from "land" terrain, which keeps them in the water.
      Constraint plantLandConstraint = new TerrainDistanceConstraint("plants avoid land", "land", true, 1.0f);
      
      ObjectDef plantTopWaterDef = new ObjectDef("water plants top");
      plantTopWaterDef.AddItem("Env_GreekGrassWater", 1, 1.0f);
      plantTopWaterDef.SetMinDistance(0.0f);
      plantTopWaterDef.SetMaxDistance(RandomMap.AreaFractionToTiles(0.5f));
      plantTopWaterDef.AddConstraint(topWaterPlantConstraint);
      plantTopWaterDef.AddConstraint(plantLandConstraint);
      // Each side gets 20 + 20 * players plants, placed outward from the map centre; 2 players
      // give 60 per side.
      plantTopWaterDef.PlaceAtLoc(0, 0.5f, 0.5f, 20 + 20 * cNumberNonSpectatorPlayers);
      
      ObjectDef plantBottomWaterDef = new ObjectDef("water plants bottom");
      plantBottomWaterDef.AddItem("Env_GreekGrassWater", 1, 1.0f);
      plantBottomWaterDef.SetMinDistance(0.0f);
      plantBottomWaterDef.SetMaxDistance(RandomMap.AreaFractionToTiles(0.5f));
      plantBottomWaterDef.AddConstraint(botWaterPlantConstraint);
      plantBottomWaterDef.AddConstraint(plantLandConstraint);
      // The bottom set mirrors the top set, differing only in its box.
      plantBottomWaterDef.PlaceAtLoc(0, 0.5f, 0.5f, 20 + 20 * cNumberNonSpectatorPlayers);
      
      Info("Finished generating B02 Marshlands Map");
   }
   
   ////////////////////////////////////////////
   // goldMineSizeLookup
   //
   //    Returns the name of the mine prefab based on type.
   // 
   // INPUT: mapMineSizes size: The enumerated value of the mine size.
   // RETURNS: string: The prefab associated with the mine size.
   //
   ////////////////////////////////////////////
   string goldMineSizeLookup(mapMineSizes size)
   {
      // Maps the four named sizes to the small gold prefabs 1 to 4. Any other value, such as
      // eMaxMine, returns "MineGold".
      switch (size)
      {
         case mapMineSizes.eSmallMine:
            return "Skirmish_MineGoldSmall_1";
         case mapMineSizes.eMediumMine:
            return "Skirmish_MineGoldSmall_2";
         case mapMineSizes.eLargeMine:
            return "Skirmish_MineGoldSmall_3";
         case mapMineSizes.eHugeMine:
            return "Skirmish_MineGoldSmall_4";
         default:
            return "MineGold";
      }
   }
   
   ////////////////////////////////////////////
   // stoneMineSizeLookup
   //
   //    Returns the name of the mine prefab based on type.
   // 
   // INPUT: mapMineSizes size: The enumerated value of the mine size.
   // RETURNS: string: The prefab associated with the mine size.
   //
   ////////////////////////////////////////////
   string stoneMineSizeLookup(mapMineSizes size)
   {
      // Mirrors the gold lookup for stone. Any size outside the four named ones returns
      // "MineStone".
      switch (size)
      {
         case mapMineSizes.eSmallMine:
            return "Skirmish_MineStoneSmall_1";
         case mapMineSizes.eMediumMine:
            return "Skirmish_MineStoneSmall_2";
         case mapMineSizes.eLargeMine:
            return "Skirmish_MineStoneSmall_3";
         case mapMineSizes.eHugeMine:
            return "Skirmish_MineStoneSmall_4";
         default:
            return "MineStone";
      }
   }
   
   /// <summary>
   /// xDir and zDir are signs, -1 or +1, that pick a quadrant. index is the quadrant number from 0
   /// to 3, and count is how many items that quadrant gets.
   /// </summary>
   delegate void QuadrantPlacement(float xDir, float zDir, int index, int count);
   
   /// <summary>
   /// Quadrants are called in a fixed order: (-1,-1), (1,1), (-1,1), then (1,-1). The leftover
   /// items therefore go to the lower-left, upper-right and upper-left quadrants before the
   /// lower-right one.
   /// </summary>
   void PlaceResourceInQuadrants(int count, QuadrantPlacement place)
   {
      // Split count across four quadrants, giving the remainder to the first three in order. For
      // count 7: average 1, remainder 3, so quadrants 0, 1 and 2 get 2 each and quadrant 3 gets
      // 1, total 7. remainder / n is 1 only when remainder is at least n, so quadrant 0 takes the
      // first leftover, quadrant 1 the second, quadrant 2 the third.
      int average = count / 4;
      int remainder = count % 4;
      
      place(-1.0f, -1.0f, 0, (average + Math.Min(1, remainder / 1)));
      place(1.0f, 1.0f, 1, (average + Math.Min(1, remainder / 2)));
      place(-1.0f, 1.0f, 2, (average + Math.Min(1, remainder / 3)));
      // Quadrant 3 never receives a remainder item, because remainder is at most 3 and all three
      // leftovers are already given out above.
      place(1.0f, -1.0f, 3, average);
   }
   
   /// <summary>
   /// The table is indexed [resource setting, resource column]. A cell of 3 with 4 non-spectator
   /// players gives 12. An index outside the array throws IndexOutOfRangeException.
   /// </summary>
   int GetResourcePerPlayerFromTable(int[,] resourceTable, int settingMapResources, int resourceIndex)
   {
      return (resourceTable[settingMapResources, resourceIndex] * cNumberNonSpectatorPlayers);
   }
   
   /// <summary>
   /// Places gold mines around a location between the given distances, both given as fractions of
   /// map width and converted to meters. It returns true when the last placement call placed
   /// anything.
   /// </summary>
   bool createGoldMine(List<Constraint> constraints, string areaName, int desiredGoldMineCount, float minDistance, float maxDistance, float xLocFraction, float zLocFraction, mapMineSizes mineSize)
   {
      ObjectDef goldMine = new ObjectDef(areaName);
      goldMine.AddItem(goldMineSizeLookup(mineSize), 1, 0.0f);
      goldMine.SetMinDistance(RandomMap.XFractionToMeters(minDistance));
      goldMine.SetMaxDistance(RandomMap.XFractionToMeters(maxDistance));
      
      if (constraints != null)
      {
         foreach (Constraint constraint in constraints)
         {
           goldMine.AddConstraint(constraint);
         }
      }
      
      // i starts at -1 so the first try brings it to 0. A single mine is retried until it places
      // or 101 tries have been made. Any other count is tried only once.
      int ret = -1;
      int i = -1;
      
      do
      {
         ret = goldMine.PlaceAtLoc(0, xLocFraction, zLocFraction, desiredGoldMineCount);
         i++;
      } while ((desiredGoldMineCount == 1) && (ret == 0 && i < 100));
      return ret != 0;
   }
   
   /// <summary>
   /// Same steps as createGoldMine with the stone prefab, but with no result returned.
   /// </summary>
   void createStoneMine(List<Constraint> constraints, string areaName, int desiredStoneMineCount, float minDistance, float maxDistance, float xLocFraction, float zLocFraction, mapMineSizes mineSize)
   {
      ObjectDef stoneMine = new ObjectDef(areaName);
      stoneMine.AddItem(stoneMineSizeLookup(mineSize), 1, 0.0f);
      stoneMine.SetMinDistance(RandomMap.XFractionToMeters(minDistance));
      stoneMine.SetMaxDistance(RandomMap.XFractionToMeters(maxDistance));
      
      if (constraints != null)
      {
         foreach (Constraint constraint in constraints)
         {
            stoneMine.AddConstraint(constraint);
         }
      }
      
      int ret = -1;
      int i = -1;
      
      do 
      {
        ret = stoneMine.PlaceAtLoc(0, xLocFraction, zLocFraction, desiredStoneMineCount);
        i++;
         } while ((desiredStoneMineCount == 1) && (ret == 0 && i < 100));
   }
   
   /// <summary>
   /// Builds desiredCount cluster areas, each named areaName plus its index. Each area that builds
   /// gets stone and gold mines; an area that fails is skipped without a warning, and the loop goes
   /// on.
   /// </summary>
   void createMineCluster(List<Constraint> constraints, string areaName, int desiredCount, float minDistance, float maxDistance, float xLocFraction, float zLocFraction, int clusterObjects, mapMineSizes size)
   {
      for (int i = 0; i < desiredCount; i++)
      {
         Area clusterArea = new Area(areaName + i);
         clusterArea.SetWarnFailure(false);
         // The distance arguments are passed to SetSize here, so they set the area size, not a
         // spacing.
         clusterArea.SetSize(minDistance, maxDistance);
         clusterArea.SetCoherence(1.0f);
         clusterArea.AddToClass(mClassMineCluster);
         
         // A location is set only when both fractions are zero or more. A negative value leaves
         // the area unplaced by location.
         if (xLocFraction >= 0 && zLocFraction >= 0)
         {
            clusterArea.SetLocation(xLocFraction, zLocFraction);
         }
         
         if (constraints != null)
         {
            foreach (Constraint constraint in constraints)
            {
         clusterArea.AddConstraint(constraint);
            }
         }
         
         if (clusterArea.Build())
         {
            ObjectDef mineDef = new ObjectDef(areaName + i + " Stone");
            mineDef.AddItem(stoneMineSizeLookup(size), 1, 0.0f);
            // Each cluster gets clusterObjects stone mines and one more gold mine; with 2, that is
            // 2 stone and 3 gold.
            mineDef.PlaceInArea(0, clusterArea, clusterObjects);
            
            mineDef = new ObjectDef(areaName + i + " Gold");
            mineDef.AddItem(goldMineSizeLookup(size), 1, 0.0f);
            mineDef.PlaceInArea(0, clusterArea, clusterObjects + 1);
         }
      }
   }
   
   /// <summary>
   /// Places hunting areas of huntableType in region. The herd size is picked once and shared by
   /// every area.
   /// </summary>
   void createHuntables(List<Constraint> constraints, int desiredHuntableCount, int minNumberPerHerd, int maxNumberPerHerd)
   { 
      int internalHerdSize = RandomMap.RandInt(minNumberPerHerd, maxNumberPerHerd);
      int genericHuntingAreaFailCount = 0;
      
      
      for (int i = 0; i < desiredHuntableCount; i++)
      {
         GenericHuntingArea genericHuntingArea = new GenericHuntingArea(region, huntableType, internalHerdSize);
         if (constraints != null)
         {
            foreach (Constraint constraint in constraints)
            {
               genericHuntingArea.MainArea.AddConstraint(constraint);
            }
         }
         if (genericHuntingArea.Place() == false)
         {
            genericHuntingAreaFailCount++;
         }
         
         // Placement stops on the second failure, so at most one failed area is tolerated.
         if (genericHuntingAreaFailCount > 1)
         {
            Info("Too many Huntables failed to place!");
            return;
         }
      }
   }
   
   /// <summary>
   /// Builds huntable areas painted with the forest texture and places a herd and a small tree
   /// group in each. It returns how many areas were built, which callers use to detect failure.
   /// </summary>
   int createSkirmishHuntables(List<Constraint> constraints, string areaName, int desiredHuntableCount, int minNumberPerHerd, int maxNumberPerHerd, float distance, float xLocFraction, float zLocFraction)
   {
      ObjectDef huntablesDef = new ObjectDef(areaName);
      huntablesDef.AddItem(huntableType, 1, 1.0f);
      huntablesDef.SetCreateHerd(true);

      ObjectDef skirmishHuntablesTrees = new ObjectDef(areaName + " trees");
      // Each tree group holds 1 to 3 straggler trees.
      skirmishHuntablesTrees.AddItem(stragglerTreeType, RandomMap.RandInt(1, 3), 5.0f);
      skirmishHuntablesTrees.SetCreateHerd(true);
      
   // The spawner makes every area name unique across retries.
   int localHuntableHerds = 0; 
   int huntableAreaSpawner = 0;
   int huntableAreaFailCount = 0;
      // A failed build cancels its own attempt increment, so the loop runs until
      // desiredHuntableCount areas are built or the failure limit is hit. A count of 0 returns 0
      // at once.
      int huntableAttempt = 0;
      
   while (huntableAttempt < desiredHuntableCount)
      {
         
         Area huntableArea = new Area(areaName + " Area " + huntableAreaSpawner);
         // Each area covers 60 to 80 tiles.
         huntableArea.SetSize(RandomMap.AreaTilesToFraction(60), RandomMap.AreaTilesToFraction(80));
         huntableArea.SetTerrainType(forestTerrainTexture);
         huntableArea.SetCoherence(0.6f);
         huntableArea.SetSmoothDistance(3);
         huntableArea.SetConstraintBufferParameters(3.0f, 0.3f, 0.7f);
         
         if (xLocFraction >= 0 && zLocFraction >= 0)
         {
            // The target is jittered by up to distance in each axis. The per-player call passes -1
            // locations, so its jitter is never applied.
            huntableArea.SetLocation(xLocFraction + RandomMap.RandFloat(-distance, distance), zLocFraction + RandomMap.RandFloat(-distance, distance));
         }
         
         huntableArea.SetWarnFailure(false);
         
         if (constraints != null)
         {
            foreach (Constraint constraint in constraints)
            {
               huntableArea.AddConstraint(constraint);
            }
         }
         
         if (huntableArea.Build())
         {
            // Herd size is drawn again for each area, between the min and max per herd.
            huntablesDef.PlaceInArea(0, huntableArea, RandomMap.RandInt(minNumberPerHerd, maxNumberPerHerd));
            skirmishHuntablesTrees.PlaceInArea(0, huntableArea, 1);
            localHuntableHerds++;
         }
         else
         {
            huntableAttempt--;
            huntableAreaFailCount++;
         }
         
         // The failure limit scales with the request: for a request of 1, the eleventh failure
         // ends the call.
         if (huntableAreaFailCount > 10 * desiredHuntableCount)
         {
            return localHuntableHerds;
         }
         
         huntableAreaSpawner++;
         huntableAttempt++;
      }
      return localHuntableHerds;
   }
   
   /// <summary>
   /// Each placement is one group of maxNumberPerHerd predators, spaced 4 apart, placed around the
   /// given location. Placement stops after the second failed group.
   /// </summary>
   void createPredators(List<Constraint> constraints, string areaName, int desiredPredatorCount, int minNumberPerHerd, int maxNumberPerHerd, float minDistance, float maxDistance, float xLocFraction, float zLocFraction)
   {
      ObjectDef predatorDef = new ObjectDef(areaName);
      predatorDef.AddItem(predatorType, maxNumberPerHerd, 4.0f);
      predatorDef.SetMinDistance(minDistance);
      predatorDef.SetMaxDistance(RandomMap.XFractionToMeters(maxDistance));
      
      if (constraints != null)
      {
         foreach (Constraint constraint in constraints)
         {
            predatorDef.AddConstraint(constraint);
         }
      }
      
      int predatorAreaFailCount = 0;
      for (int i = 0; i < desiredPredatorCount; i++)
      {
         if (predatorDef.PlaceAtLoc(0, xLocFraction, zLocFraction, 1) == 0)
         {
            predatorAreaFailCount++;
         }
         if (predatorAreaFailCount > 1)
         {
            Info(string.Format("Too many {0} failed to place.", areaName));
            return;
         }
      }
   }
   
   /// <summary>
   /// Places groups of the skirmish dangerous or herdable type around a location. Each group holds
   /// skirmishSuggestedDangerousOrHerdableNum units and is added to mClassDangerousAndHerdable.
   /// </summary>
   void createDangerousOrHerdables(List<Constraint> constraints, string areaName, int desiredPlacedCount, float minDistance, float maxDistance, float xLocFraction, float zLocFraction)
   {
      ObjectDef dangerousEntityDef = new ObjectDef(areaName);
      dangerousEntityDef.AddItem(skirmishDangerousOrHerdableType, skirmishSuggestedDangerousOrHerdableNum, 4.0f);
      dangerousEntityDef.SetMinDistance(minDistance);
      dangerousEntityDef.SetMaxDistance(RandomMap.XFractionToMeters(maxDistance));
      dangerousEntityDef.AddToClass(mClassDangerousAndHerdable);
      
      if (constraints != null)
      {
         foreach (Constraint constraint in constraints)
         {
            dangerousEntityDef.AddConstraint(constraint);
         }
      }
      
      // As with predators, the second failed placement ends the loop and logs the area name.
      int dangerousEntityAreaFailCount = 0;
      for (int i = 0; i < desiredPlacedCount; i++)
      {
         if (dangerousEntityDef.PlaceAtLoc(0, xLocFraction, zLocFraction, 1) == 0)
         {
            dangerousEntityAreaFailCount++;
         }
         if (dangerousEntityAreaFailCount > 1)
         {
            Info(string.Format("Too many {0} failed to place.", areaName));
            return;
         }
      }
   }
   
   /// <summary>
   /// Each placement groups 3 straggler trees with 2 grass blades. All placements are made in one
   /// call, with no retry.
   /// </summary>
   void createStragglerTrees(List<Constraint> constraints, string areaName, int desiredStragglerTreeCount, float minDistance, float maxDistance, float xLocFraction, float zLocFraction)
   {
      ObjectDef stragglerTreeDef = new ObjectDef(areaName);
      stragglerTreeDef.AddItem(stragglerTreeType, 3, 4.0f);
      stragglerTreeDef.AddItem(grassBladesType, 2, 2.0f);
      stragglerTreeDef.SetMinDistance(RandomMap.XFractionToMeters(minDistance));
      stragglerTreeDef.SetMaxDistance(RandomMap.XFractionToMeters(maxDistance));
      
      if (constraints != null)
      {
         foreach (Constraint constraint in constraints)
         {
            stragglerTreeDef.AddConstraint(constraint);
         }
      }
      
      stragglerTreeDef.PlaceAtLoc(0, xLocFraction, zLocFraction, desiredStragglerTreeCount);
   }
   
   /// <summary>
   /// Each placement is a cluster of treesPerCluster bushes spaced 3 apart.
   /// </summary>
   void createBerryTrees(List<Constraint> constraints, string areaName, int desiredBerryTreeCount, int treesPerCluster, float minDistance, float maxDistance, float xLocFraction, float zLocFraction)
   {
      ObjectDef berryTreeDef = new ObjectDef(areaName);
      berryTreeDef.AddItem("BerryBush", treesPerCluster, 3.0f);
      berryTreeDef.SetMinDistance(RandomMap.XFractionToMeters(minDistance));
      berryTreeDef.SetMaxDistance(RandomMap.XFractionToMeters(maxDistance));
      
      if (constraints != null)
      {
         foreach (Constraint constraint in constraints)
         {
            berryTreeDef.AddConstraint(constraint);
         }
      }
      
      int ret = -1;
      int i = -1;
      
      // Retries only when 2 or fewer clusters are requested, up to 101 tries in total. Larger
      // requests get a single try.
      do
      {
         ret = berryTreeDef.PlaceAtLoc(0, xLocFraction, zLocFraction, desiredBerryTreeCount);
         i++;
      } while ((desiredBerryTreeCount <= 2 ) && (ret == 0 && i < 100));
   }
   
   /// <summary>
   /// Places single fish around a location. mFishAvoidEdgeOfMap is applied when it is set, ahead of
   /// any listed constraints.
   /// </summary>
   void createShoreFish(List<Constraint> constraints, string areaName, int desiredShoreFishCount, float minDistance, float maxDistance, float xLocFraction, float zLocFraction)
   {
      ObjectDef shoreFishDef = new ObjectDef(areaName);
      shoreFishDef.AddItem("Resource_Fish", 1, 0.0f);
      shoreFishDef.SetMinDistance(RandomMap.XFractionToMeters(minDistance));
      shoreFishDef.SetMaxDistance(RandomMap.XFractionToMeters(maxDistance));
      
      if (mFishAvoidEdgeOfMap != null)
      {
         shoreFishDef.AddConstraint(mFishAvoidEdgeOfMap);
      }

      if (constraints != null)
      {
         foreach (Constraint constraint in constraints)
         {
            shoreFishDef.AddConstraint(constraint);
         }
      }
      
      // Don't care about the return on this one
      shoreFishDef.PlaceAtLoc(0, xLocFraction, zLocFraction, desiredShoreFishCount);
   }
   
   /// <summary>
   /// Like createShoreFish but without the automatic map-edge constraint; callers add it through
   /// the list, as the marsh map does.
   /// </summary>
   void createWaterFish(List<Constraint> constraints, string areaName, int desiredWaterFishCount, float minDistance, float maxDistance, float xLocFraction, float zLocFraction)
   {
      ObjectDef openWaterFishDef = new ObjectDef(areaName);
      openWaterFishDef.AddItem("Resource_Fish", 1, 0.0f);
      openWaterFishDef.SetMinDistance(RandomMap.XFractionToMeters(minDistance));
      openWaterFishDef.SetMaxDistance(RandomMap.XFractionToMeters(maxDistance));
      
      if (constraints != null)
      {
         foreach (Constraint constraint in constraints)
         {
            openWaterFishDef.AddConstraint(constraint);
         }
      }
      openWaterFishDef.PlaceAtLoc(0, xLocFraction, zLocFraction, desiredWaterFishCount);
   }
   
   /// <summary>
   /// Creates the eleven named classes the constraints and placements refer to. It must run before
   /// anything that uses these fields, and calling it again replaces every field with a new Class.
   /// </summary>
   void createRandomMapClasses()
   {
      mClassPlayer = new Class("player");
      mClassCliff = new Class("cliff");
      mClassForest = new Class("forest");
      mQuestTargetClass = new Class("questTargets");
      mClassHill = new Class("hill");
      mClassIsland = new Class("Island");
      mClassLake = new Class("lake");
      mClassMineCluster = new Class("mine cluster");
      mClassSpawner = new Class ("spawner");
      mClassPath = new Class("path");
      mClassDangerousAndHerdable = new Class("dangerous and herdables");
   }
}
