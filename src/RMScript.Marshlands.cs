using System;
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
   // Map size settings, in meters before the team scale.
   int marshlandsMapSizeBaseSmall = 100;
   int marshlandsMapSizeBaseMedium = 120;
   int marshlandsMapSizeBaseLarge = 140;
   int marshlandsMapSizeBaseHuge = 160;
   float marshlandsMapSizeScaleTeamOfOne = 1.0f;
   float marshlandsMapSizeScaleTeamOfTwo = 1.25f;
   float marshlandsMapSizeScaleTeamOfThree = 1.5f;
   float marshlandsMapSizeScaleTeamOfFour = 1.75f;
   int[] mapSizeArray;

   // Biome data. baseMix is set by GetRandomTerrain.
   string baseMix;
   string waterType = "Marsh Water";
   string forestType = "Marsh Forest";
   string forestTerrainTexture = "Marsh Forest Floor";
   string huntableType = "Deer";
   string predatorType = "Crocodile";
   string stragglerTreeType = "Marsh Tree";
   string grassBladesType = "Marsh Grass";
   string skirmishDangerousOrHerdableType = "Water Buffalo";
   int suggestedHuntableNum = 4;
   int suggestedPredatorNum = 2;
   int skirmishSuggestedDangerousOrHerdableNum = 2;
   const float cAvoidHillDist = 20.0f;
   const float cFishVsFishDist = 20.0f;
   const float cPredatorVsPredatorDist = 40.0f;
   const float cStartingResourcesGoldVsStone = 10.0f;
   // Read only by createHuntables.
   Area region;

   Class mClassPlayer, mClassCliff, mClassForest, mQuestTargetClass, mClassHill, mClassIsland, mClassLake,
      mClassMineCluster, mClassSpawner, mClassPath, mClassDangerousAndHerdable;

   Constraint mAvoidAll, mAvoidCliff, mShortAvoidCliff, mCliffVscliff, mAvoidWater, mAvoidForest,
      mFarPlayerConstraint, mPlayerConstraint, mMediumPlayerConstraint, mMinesAvoidPlayers,
      mForestAvoidWater, mForestAvoidCliff, mForestVsForest, mBigForestVsBigForest, mForestVsResources,
      mForestPlayerGroupingConstraint, mGoldVsGold, mStoneVsStone, mDeerVsDeer, mDeerVsGold, mDeerVsStone,
      mDeerVsTree, mDeerPlayerGroupingConstraint, mPredatorVsPredator, mPredatorVsForest,
      mDangerousVsDangerous, mDangerousVsForest, mBerryVsBerry, mBerryVsForest, mFishVsFish,
      mFishAvoidEdgeOfMap;

   Constraint mStartingResourcesAvoidPlayer, mStartingGoldVsStone;

   // Amounts per player, one row per map resources setting. Columns: 0 straggler trees, 1 berry
   // bushes, 2 huntable herds, 3 predators, 4 dangerous or herdable animals, 5 gold mines, 6 not
   // read, 7 stone mines.
   int[,] marshlandsResourcesTable = new int[4, 8] {
      { 4, 1, 4, 1, 1, 2, 0, 1 },
      { 6, 1, 6, 1, 1, 3, 0, 2 },
      { 8, 2, 8, 2, 2, 4, 0, 3 },
      { 10, 2, 10, 2, 2, 5, 0, 4 }
   };

   ////////////////////////////////////////////
   //  
   //  rmscript
   //  
   //  input: the map loader's settings
   //  output: none
   //
   //  Called by the engine to generate the Marshlands map. The map is sized by the largest team.
   //  
   ////////////////////////////////////////////
   public void rmscript(mapLoaderMapTypes settingMapType, int settingStartingResources, int settingMapResources,
      int settingFormation, int settingMapSize, mapLoaderGameModeTypes gameMode)
   {
      int maxTeam = 0;
      for (int p = 1; p < cNumberPlayers; p++)
      {
         if (IsPlayerSpectator(p) == false)
         {
            maxTeam = Math.Max(maxTeam, GetNumberPlayersOnTeam(GetPlayerTeam(p)));
         }
      }
      
      setMarshlandsMapSizeArray(maxTeam);
      setMarshlandsMapTerrain();
      createMarshlandsMapShort(settingMapType, marshlandsResourcesTable, settingStartingResources,
         settingMapResources, settingFormation, settingMapSize, gameMode);
   }

   ////////////////////////////////////////////
   //  
   //  UtilsCH_GetPlayerCivUnitBySuffix
   //  
   //  input: nPlayer <int>, sSuffix <string>
   //  output: <string> the unit of the player's civ with that suffix, as in Greek_Bldg_Market
   //  
   ////////////////////////////////////////////
   public string UtilsCH_GetPlayerCivUnitBySuffix(int nPlayer, string sSuffix)
   {
      return GetPlayerCiv(nPlayer) + "_" + sSuffix;
   }

   /// <summary>
   /// Draws one of the given terrain mixes at random as the base mix. The flag's role is not read
   /// by this map, so it is not used.
   /// </summary>
   void GetRandomTerrain(bool flag, List<string> terrains)
   {
      baseMix = terrains[RandomMap.RandInt(0, terrains.Count - 1)];
   }

   /// <summary>
   /// Creates the map-wide constraints from the classes made by createRandomMapClasses, so it must
   /// be called after it. The map size setting is not used.
   /// </summary>
   void createMapConstraints(float avoidAllDist, float avoidCliffDist, float avoidWaterDist, float farPlayerDist,
      float playerDist, float mediumPlayerDist, float shortAvoidCliffDist, float forestVsForestDist,
      float forestVsResourcesDist, float mineVsMineDist, float fishVsFishDist, float fishAvoidEdgeDist,
      float deerVsDeerDist, float forestAvoidCliffDist, float playerGroupingDist, float deerVsMineDist,
      float deerVsTreeDist, float predatorVsPredatorDist, float avoidForestDist, float berryVsForestDist,
      float berryVsBerryDist, int settingMapSize)
   {
      mAvoidAll = new TypeDistanceConstraint("avoid all", "All", avoidAllDist);
      mAvoidCliff = new ClassDistanceConstraint("avoid cliff", mClassCliff, avoidCliffDist);
      mShortAvoidCliff = new ClassDistanceConstraint("short avoid cliff", mClassCliff, shortAvoidCliffDist);
      mCliffVscliff = new ClassDistanceConstraint("cliff v cliff", mClassCliff, forestAvoidCliffDist);
      mAvoidWater = new TerrainDistanceConstraint("avoid water", "Water", true, avoidWaterDist);
      mAvoidForest = new ClassDistanceConstraint("avoid forest", mClassForest, avoidForestDist);
      
      mFarPlayerConstraint = new ClassDistanceConstraint("far from players", mClassPlayer, farPlayerDist);
      mPlayerConstraint = new ClassDistanceConstraint("avoid players", mClassPlayer, playerDist);
      mMediumPlayerConstraint = new ClassDistanceConstraint("medium from players", mClassPlayer, mediumPlayerDist);
      mMinesAvoidPlayers = new ClassDistanceConstraint("mines avoid players", mClassPlayer, playerDist);
      
      mForestAvoidWater = new TerrainDistanceConstraint("forest avoid water", "Water", true, avoidWaterDist);
      mForestAvoidCliff = new ClassDistanceConstraint("forest avoid cliff", mClassCliff, forestAvoidCliffDist);
      mForestVsForest = new ClassDistanceConstraint("forest v forest", mClassForest, forestVsForestDist);
      mBigForestVsBigForest = new ClassDistanceConstraint("big forest v big forest", mClassForest, forestVsForestDist);
      mForestVsResources = new TypeDistanceConstraint("forest v resources", "Resource", forestVsResourcesDist);
      mForestPlayerGroupingConstraint = new ClassDistanceConstraint("forest v player grouping", mClassPlayer, playerGroupingDist);
      
      mGoldVsGold = new TypeDistanceConstraint("gold v gold", "MineGold", mineVsMineDist);
      mStoneVsStone = new TypeDistanceConstraint("stone v stone", "MineStone", mineVsMineDist);
      
      mDeerVsDeer = new TypeDistanceConstraint("deer v deer", huntableType, deerVsDeerDist);
      mDeerVsGold = new TypeDistanceConstraint("deer v gold", "MineGold", deerVsMineDist);
      mDeerVsStone = new TypeDistanceConstraint("deer v stone", "MineStone", deerVsMineDist);
      mDeerVsTree = new ClassDistanceConstraint("deer v tree", mClassForest, deerVsTreeDist);
      mDeerPlayerGroupingConstraint = new ClassDistanceConstraint("deer v player grouping", mClassPlayer, playerGroupingDist);
      
      mPredatorVsPredator = new TypeDistanceConstraint("predator v predator", predatorType, predatorVsPredatorDist);
      mPredatorVsForest = new ClassDistanceConstraint("predator v forest", mClassForest, avoidForestDist);
      mDangerousVsDangerous = new ClassDistanceConstraint("dangerous v dangerous", mClassDangerousAndHerdable, predatorVsPredatorDist);
      mDangerousVsForest = new ClassDistanceConstraint("dangerous v forest", mClassForest, avoidForestDist);
      
      mBerryVsBerry = new TypeDistanceConstraint("berry v berry", "BerryBush", berryVsBerryDist);
      mBerryVsForest = new ClassDistanceConstraint("berry v forest", mClassForest, berryVsForestDist);
      
      mFishVsFish = new TypeDistanceConstraint("fish v fish", "Resource_Fish", fishVsFishDist);
      mFishAvoidEdgeOfMap = new BoxConstraint("fish avoid edge of map", RandomMap.XMetersToFraction(fishAvoidEdgeDist),
         RandomMap.ZMetersToFraction(fishAvoidEdgeDist), 1 - RandomMap.XMetersToFraction(fishAvoidEdgeDist),
         1 - RandomMap.ZMetersToFraction(fishAvoidEdgeDist));
   }

   /// <summary>
   /// Starting resources keep avoidPlayerDist off the player's spot, and stone keeps
   /// goldVsStoneDist from gold.
   /// </summary>
   void createStartingResourceConstraints(float avoidPlayerDist, float goldVsStoneDist)
   {
      mStartingResourcesAvoidPlayer = new ClassDistanceConstraint("starting resources avoid player", mClassPlayer, avoidPlayerDist);
      mStartingGoldVsStone = new TypeDistanceConstraint("starting gold v stone", "MineGold", goldVsStoneDist);
   }

   /// <summary>
   /// Places the two teams on either side of the centre, along the axis at the given angle: at
   /// angle 0 team 0 takes the high z side, as player 1 does in a 1v1, and team 1 the low. Each
   /// team's players are spread evenly along a line of lineLength square to that axis; a lone
   /// player stands at its middle. Spectators are not placed. The variances are not used.
   /// </summary>
   void placeMapPlayersLinear(float xCenter, float zCenter, float angle, float teamDistance, float lineLength,
      float angleVariance, float distanceVariance, float lineVariance)
   {
      float axisX = (float)Math.Sin(angle);
      float axisZ = (float)Math.Cos(angle);
      
      for (int team = 0; team < 2; team++)
      {
         float side = (team == 0) ? teamDistance : -teamDistance;
         int teamCount = GetNumberPlayersOnTeam(team);
         int index = 0;
         
         for (int p = 1; p < cNumberPlayers; p++)
         {
            if ((IsPlayerSpectator(p) == false) && (GetPlayerTeam(p) == team))
            {
               float offset = (teamCount > 1) ? lineLength * ((float)index / (teamCount - 1) - 0.5f) : 0.0f;
               PlacePlayer(p, xCenter + axisX * side + axisZ * offset, zCenter + axisZ * side - axisX * offset);
               index++;
            }
         }
      }
   }

   /// <summary>
   /// Builds the area "Player" + p at each placed player's location, in mClassPlayer. The player
   /// herds find it by that name.
   /// </summary>
   void placeStartingGroupings()
   {
      for (int p = 1; p < cNumberPlayers; p++)
      {
         if (IsPlayerSpectator(p) == false)
         {
            Area playerArea = new Area("Player" + p);
            playerArea.SetSize(RandomMap.AreaTilesToFraction(100), RandomMap.AreaTilesToFraction(100));
            playerArea.SetCoherence(1.0f);
            playerArea.SetLocation(PlayerLocXFraction(p), PlayerLocZFraction(p));
            playerArea.AddToClass(mClassPlayer);
            playerArea.Build();
         }
      }
   }

   /// <summary>
   /// One gold and one stone mine near each player. The mine size follows the map resources
   /// setting, 0 small up to 3 huge.
   /// </summary>
   void placeStartingResources(int settingMapResources)
   {
      mapMineSizes mineSize = (mapMineSizes)settingMapResources;
      List<Constraint> goldConstraints = new List<Constraint> { mStartingResourcesAvoidPlayer };
      List<Constraint> stoneConstraints = new List<Constraint> { mStartingResourcesAvoidPlayer, mStartingGoldVsStone };
      
      for (int p = 1; p < cNumberPlayers; p++)
      {
         if (IsPlayerSpectator(p) == false)
         {
            createGoldMine(goldConstraints, "Starting Gold " + p, 1, 0.1f, 0.15f, PlayerLocXFraction(p), PlayerLocZFraction(p), mineSize);
            createStoneMine(stoneConstraints, "Starting Stone " + p, 1, 0.1f, 0.15f, PlayerLocXFraction(p), PlayerLocZFraction(p), mineSize);
         }
      }
   }

   /// <summary>
   /// Two forests near each player, growing by 20 tiles per map resources step.
   /// </summary>
   void createPlayerForests(int settingMapResources, List<Constraint> constraints)
   {
      for (int p = 1; p < cNumberPlayers; p++)
      {
         if (IsPlayerSpectator(p) == false)
         {
            for (int i = 0; i < 2; i++)
            {
               createSingleForest(constraints, "Player" + p + " forest " + i, AreaTilesToFraction(100 + (20 * settingMapResources)),
                  AreaTilesToFraction(150 + (20 * settingMapResources)), forestType, 1.0f, 0.0f, 0.0f, 2, 4, 5.0f, 20.0f, 0.15f, 4,
                  PlayerLocXFraction(p) + RandFloat(-0.1f, 0.1f), PlayerLocZFraction(p) + RandFloat(-0.1f, 0.1f));
            }
         }
      }
   }

   /// <summary>
   /// Builds one forest area in mClassForest on the forest terrain, then places clusterCount
   /// clusters of minTrees to maxTrees trees of forestTreeType in it. The variances, the cluster
   /// distance and the density are not used. Returns whether the area was built.
   /// </summary>
   bool createSingleForest(List<Constraint> constraints, string areaName, float minSize, float maxSize, string forestTreeType,
      float coherence, float edgeVariance, float heightVariance, int minTrees, int maxTrees, float treeSpacing,
      float clusterDistance, float density, int clusterCount, float xLocFraction, float zLocFraction)
   {
      Area forestArea = new Area(areaName);
      forestArea.SetSize(minSize, maxSize);
      forestArea.SetCoherence(coherence);
      forestArea.SetTerrainType(forestTerrainTexture);
      forestArea.SetLocation(xLocFraction, zLocFraction);
      forestArea.AddToClass(mClassForest);
      
      if (constraints != null)
      {
         foreach (Constraint constraint in constraints)
         {
            forestArea.AddConstraint(constraint);
         }
      }
      
      if (forestArea.Build() == false)
      {
         return false;
      }
      
      ObjectDef forestTrees = new ObjectDef(areaName + " trees");
      forestTrees.AddItem(forestTreeType, RandomMap.RandInt(minTrees, maxTrees), treeSpacing);
      forestTrees.PlaceInArea(0, forestArea, clusterCount);
      return true;
   }

   /// <summary>
   /// Builds one water area of riverWaterType along the given influence segments. The shore
   /// width, the blend, the second list and the influence distance are not used.
   /// </summary>
   void createRiver(List<Constraint> constraints, string areaName, float minSize, float maxSize, string riverWaterType,
      float shoreWidth, float coherence, int blend, float xLocFraction, float zLocFraction,
      List<InfluenceSegment> influenceSegments, List<InfluenceSegment> secondarySegments, float influenceDistance)
   {
      Area riverArea = new Area(areaName);
      riverArea.SetSize(minSize, maxSize);
      riverArea.SetCoherence(coherence);
      riverArea.SetWaterType(riverWaterType);
      riverArea.SetLocation(xLocFraction, zLocFraction);
      
      foreach (InfluenceSegment segment in influenceSegments)
      {
         riverArea.AddInfluenceSegment(segment);
      }
      
      if (constraints != null)
      {
         foreach (Constraint constraint in constraints)
         {
            riverArea.AddConstraint(constraint);
         }
      }
      
      riverArea.Build();
   }
}
