// Stand-in for the game engine's map API: the classes, constraints, areas and object definitions
// that a map script builds. They hold what they are given; Build and each placement succeed as
// asked and add one line to RandomMap.Log. No constraint is solved and nothing is drawn.
using System.Collections.Generic;
using System.Linq;

public class Class
{
   public readonly string Name;

   public Class(string name) { Name = name; }
}

public class Constraint
{
   public readonly string Name;
   public float BufferDistance;

   public Constraint(string name) { Name = name; }

   public void SetBufferDistance(float distance) { BufferDistance = distance; }

   internal static string Names(List<Constraint> constraints) => string.Join(", ", constraints.Select(c => c.Name));
}

public class TypeDistanceConstraint : Constraint
{
   public readonly string Type;
   public readonly float Distance;

   public TypeDistanceConstraint(string name, string type, float distance) : base(name) { Type = type; Distance = distance; }
}

public class TerrainDistanceConstraint : Constraint
{
   public readonly string Terrain;
   public readonly bool Avoid;
   public readonly float Distance;

   public TerrainDistanceConstraint(string name, string terrain, bool avoid, float distance) : base(name)
   {
      Terrain = terrain; Avoid = avoid; Distance = distance;
   }
}

public class ClassDistanceConstraint : Constraint
{
   public readonly Class Class;
   public readonly float Distance;

   public ClassDistanceConstraint(string name, Class avoidClass, float distance) : base(name) { Class = avoidClass; Distance = distance; }
}

public class BoxConstraint : Constraint
{
   public readonly float MinX, MinZ, MaxX, MaxZ;

   public BoxConstraint(string name, float minX, float minZ, float maxX, float maxZ) : base(name)
   {
      MinX = minX; MinZ = minZ; MaxX = maxX; MaxZ = maxZ;
   }
}

public class AreaMaxDistanceConstraint : Constraint
{
   public readonly Area Area;
   public readonly float Distance;

   public AreaMaxDistanceConstraint(string name, Area area, float distance) : base(name) { Area = area; Distance = distance; }
}

public class InfluenceSegment
{
   public readonly float StartX, StartZ, EndX, EndZ;

   public InfluenceSegment(float startX, float startZ, float endX, float endZ)
   {
      StartX = startX; StartZ = startZ; EndX = endX; EndZ = endZ;
   }

   public override string ToString() =>
      $"({RandomMap.F(StartX)}, {RandomMap.F(StartZ)})-({RandomMap.F(EndX)}, {RandomMap.F(EndZ)})";
}

public class Area
{
   public readonly string Name;
   float minSize, maxSize, coherence, x = -1.0f, z = -1.0f;
   string terrain, water;
   readonly List<string> classes = new List<string>();
   readonly List<Constraint> constraints = new List<Constraint>();
   readonly List<InfluenceSegment> segments = new List<InfluenceSegment>();

   public Area(string name) { Name = name; }

   public void SetWarnFailure(bool warn) { }
   public void SetSize(float min, float max) { minSize = min; maxSize = max; }
   public void SetCoherence(float value) { coherence = value; }
   public void SetSmoothDistance(int distance) { }
   public void SetConstraintBufferParameters(float distance, float minFactor, float maxFactor) { }
   public void SetLocation(float xFraction, float zFraction) { x = xFraction; z = zFraction; }
   public void SetTerrainType(string type) { terrain = type; }
   public void SetWaterType(string type) { water = type; }
   public void AddToClass(Class areaClass) { classes.Add(areaClass.Name); }
   public void AddConstraint(Constraint constraint) { constraints.Add(constraint); }
   public void AddInfluenceSegment(InfluenceSegment segment) { segments.Add(segment); }

   public bool Build()
   {
      RandomMap.Register(this);
      string line = $"Area '{Name}' built: size {RandomMap.F(minSize)}-{RandomMap.F(maxSize)}, coherence {RandomMap.F(coherence)}";
      line += (x >= 0 && z >= 0) ? $", at ({RandomMap.F(x)}, {RandomMap.F(z)})" : ", unpositioned";
      if (terrain != null) { line += $", terrain '{terrain}'"; }
      if (water != null) { line += $", water '{water}'"; }
      if (segments.Count > 0) { line += ", along " + string.Join(", ", segments); }
      line += $", classes [{string.Join(", ", classes)}], constraints [{Constraint.Names(constraints)}]";
      RandomMap.Log.Add(line);
      return true;
   }
}

public class ObjectDef
{
   public readonly string Name;
   float minDistance, maxDistance;
   bool herd;
   readonly List<string> items = new List<string>();
   readonly List<string> classes = new List<string>();
   readonly List<Constraint> constraints = new List<Constraint>();

   public ObjectDef(string name) { Name = name; }

   public void AddItem(string type, int count, float clusterDistance)
   {
      items.Add($"{count} {type} within {RandomMap.F(clusterDistance)} m");
   }

   public void SetMinDistance(float meters) { minDistance = meters; }
   public void SetMaxDistance(float meters) { maxDistance = meters; }
   public void SetCreateHerd(bool createHerd) { herd = createHerd; }
   public void AddToClass(Class objectClass) { classes.Add(objectClass.Name); }
   public void AddConstraint(Constraint constraint) { constraints.Add(constraint); }

   public int PlaceAtLoc(int player, float xFraction, float zFraction, int count)
   {
      logPlacement(player, count, $"at ({RandomMap.F(xFraction)}, {RandomMap.F(zFraction)}) within {RandomMap.F(minDistance)}-{RandomMap.F(maxDistance)} m");
      return count;
   }

   public void PlaceInArea(int player, Area area, int count) => logPlacement(player, count, $"in area '{area.Name}'");

   void logPlacement(int player, int count, string where)
   {
      RandomMap.Log.Add($"Placed {count} x '{Name}' [{string.Join("; ", items)}]{(herd ? " as herd" : "")} for player {player} {where}" +
                        (classes.Count > 0 ? $", classes [{string.Join(", ", classes)}]" : "") +
                        $", constraints [{Constraint.Names(constraints)}]");
   }
}

public class GenericHuntingArea
{
   public readonly Area MainArea;
   readonly string type;
   readonly int count;

   public GenericHuntingArea(Area region, string huntableType, int herdSize)
   {
      MainArea = new Area(huntableType + " hunting area");
      type = huntableType;
      count = herdSize;
   }

   public bool Place()
   {
      MainArea.Build();
      ObjectDef herd = new ObjectDef(type + " herd");
      herd.AddItem(type, count, 4.0f);
      herd.SetCreateHerd(true);
      herd.PlaceInArea(0, MainArea, 1);
      return true;
   }
}
