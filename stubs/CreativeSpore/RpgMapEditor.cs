// Stand-in for CreativeSpore's RPG Map Editor: the tile map held as a grid in memory (loaded from and saved to its XML data), tile and grid conversions, A* paths over free cells, and the plain movement, camera and fog behaviours the map code calls. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CreativeSpore.PathFindingLib;
using UnityEngine;

namespace CreativeSpore.RpgMapEditor
{
    public enum eTileCollisionType { Free, Block }
    public enum eVehicleType { boss, treasure, bussness }
    public enum eAnimDir { Stay, Up, Down, Left, Right }
    public enum eDirectionalAnimType { Four }

    /// <summary>The map as saved: its size, one comma list of tile ids a layer (-1 empty) and one character a cell for collision ('0' free).</summary>
    public class AutoTileMapSerializeData
    {
        public int TileMapWidth;
        public int TileMapHeight;
        public List<string> TileData = new List<string>();
        public string Collision = "";

        public static AutoTileMapSerializeData LoadFromXmlString(string xml)
        {
            using (StringReader reader = new StringReader(xml.Trim('\uFEFF')))
                return (AutoTileMapSerializeData)new XmlSerializer(typeof(AutoTileMapSerializeData)).Deserialize(reader);
        }

        public string GetXmlString()
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(AutoTileMapSerializeData)).Serialize(writer, this);
                return writer.ToString();
            }
        }

        public void CopyData(AutoTileMapSerializeData other)
        {
            TileMapWidth = other.TileMapWidth;
            TileMapHeight = other.TileMapHeight;
            TileData = new List<string>(other.TileData);
            Collision = other.Collision;
        }
    }

    public class AutoTileMapData : UnityEngine.Object
    {
        public AutoTileMapSerializeData Data = new AutoTileMapSerializeData();
    }

    /// <summary>The tile set: which tile marks a monster's cell and which one clears it (a spawn cell still, drawn empty).</summary>
    public class AutoTileset : UnityEngine.Object
    {
        public int monsterIdx = 1;
        public int monsterNullIdx = 2;
    }

    /// <summary>
    /// The map lives here only as arrays of tile ids and collision flags, and nothing is rendered,
    /// unlike the plug-in's AutoTileMap, which builds meshes for its tile layers and draws them.
    /// </summary>
    public class AutoTileMap : MonoBehaviour
    {
        public enum eTileCollision { Walkable, Blocked }

        private static AutoTileMap instance;
        public static AutoTileMap Instance
        {
            get { if (instance == null) instance = FindObjectOfType<AutoTileMap>(); return instance; }
        }

        public AutoTileset Tileset;
        public AutoTileMapData MapData;
        public Camera ViewCamera;
        public Vector2 CellSize = new Vector2(0.32f, 0.32f);
        /// <summary>The layer that holds the monsters' tiles.</summary>
        public int LayerNum;
        /// <summary>The cells (x, y) whose tile marks a monster, found by LoadMap.</summary>
        public List<int[]> monsterPos = new List<int[]>();

        public int MapTileWidth { get; private set; }
        public int MapTileHeight { get; private set; }
        private List<int[]> layers = new List<int[]>();
        private bool[] blocked = new bool[0];
        internal bool[] revealed = new bool[0];

        void Awake() { instance = this; }

        public void LoadMap()
        {
            AutoTileMapSerializeData data = MapData.Data;
            MapTileWidth = data.TileMapWidth;
            MapTileHeight = data.TileMapHeight;
            int cells = MapTileWidth * MapTileHeight;
            layers = data.TileData.Select(l => l.Split(',').Select(int.Parse).ToArray()).ToList();
            blocked = Enumerable.Range(0, cells).Select(i => i < data.Collision.Length && data.Collision[i] != '0').ToArray();
            revealed = new bool[cells];
            monsterPos.Clear();
            AutoTileset tiles = Tileset ?? new AutoTileset();
            if (LayerNum < layers.Count)
                for (int i = 0; i < cells; i++)
                    if (layers[LayerNum][i] == tiles.monsterIdx || layers[LayerNum][i] == tiles.monsterNullIdx) monsterPos.Add(new[] { i % MapTileWidth, i / MapTileWidth });
        }

        /// <summary>Writes the tiles back into MapData.</summary>
        public void SaveMap(int width = -1, int height = -1)
        {
            MapData.Data.TileData = layers.Select(l => string.Join(",", l)).ToList();
        }

        public void SetAutoTile(int x, int y, int tileId, int layer)
        {
            if (!InMap(x, y) || layer >= layers.Count) return;
            layers[layer][y * MapTileWidth + x] = tileId;
        }

        public eTileCollisionType GetCellAutotileCollision(int x, int y)
        {
            return InMap(x, y) && !blocked[y * MapTileWidth + x] ? eTileCollisionType.Free : eTileCollisionType.Block;
        }

        public eTileCollision GetAutotileCollisionAtPosition(Vector3 position)
        {
            return GetCellAutotileCollision(RpgMapHelper.GetGridX(position), RpgMapHelper.GetGridY(position)) == eTileCollisionType.Free ? eTileCollision.Walkable : eTileCollision.Blocked;
        }

        internal bool InMap(int x, int y) { return x >= 0 && y >= 0 && x < MapTileWidth && y < MapTileHeight; }
    }

    /// <summary>Grid conversions: x grows to the right, y downwards, cell (0, 0) at the origin.</summary>
    public static class RpgMapHelper
    {
        private static Vector2 Cell { get { return AutoTileMap.Instance != null ? AutoTileMap.Instance.CellSize : new Vector2(0.32f, 0.32f); } }

        public static int GetGridX(Vector3 position) { return Mathf.FloorToInt(position.x / Cell.x); }
        public static int GetGridY(Vector3 position) { return Mathf.FloorToInt(-position.y / Cell.y); }

        public static Vector3 GetTileCenterPosition(int x, int y)
        {
            return new Vector3((x + 0.5f) * Cell.x, -(y + 0.5f) * Cell.y, 0);
        }

        public static Vector3 GetTileCenterPosition(Vector3 position)
        {
            return GetTileCenterPosition(GetGridX(position), GetGridY(position));
        }

        public static int GetTileIdxByPosition(Vector3 position)
        {
            AutoTileMap map = AutoTileMap.Instance;
            int x = GetGridX(position), y = GetGridY(position);
            return map != null && map.InMap(x, y) ? y * map.MapTileWidth + x : -1;
        }

        /// <summary>Marks the cells within sight (a square of sightLength cells around the position, limited by rect) as seen.</summary>
        public static void RemoveFogOfWarWithFade(Vector3 position, int sightLength, int rect)
        {
            AutoTileMap map = AutoTileMap.Instance;
            if (map == null) return;
            int reach = Math.Min(sightLength, Math.Max(rect, 0));
            int cx = GetGridX(position), cy = GetGridY(position);
            for (int y = cy - reach; y <= cy + reach; y++)
                for (int x = cx - reach; x <= cx + reach; x++)
                    if (map.InMap(x, y)) map.revealed[y * map.MapTileWidth + x] = true;
        }
    }

    public class MapTileNode : IPathNode
    {
        public int TileIdx;
        public Vector3 Position { get; set; }
    }

    /// <summary>A* over the free cells of AutoTileMap.Instance, four neighbours a cell.</summary>
    public class MapPathFinding
    {
        public IEnumerator GetRouteFromToAsync(int startIdx, int endIdx)
        {
            PathFinding.FindingParams result = new PathFinding.FindingParams();
            AutoTileMap map = AutoTileMap.Instance;
            int w = map.MapTileWidth;
            Func<int, int> h = i => Math.Abs(i % w - endIdx % w) + Math.Abs(i / w - endIdx / w);
            Dictionary<int, int> cost = new Dictionary<int, int> { { startIdx, 0 } };
            Dictionary<int, int> from = new Dictionary<int, int>();
            SortedSet<Tuple<int, int>> open = new SortedSet<Tuple<int, int>> { Tuple.Create(h(startIdx), startIdx) };
            while (open.Count > 0)
            {
                int current = open.Min.Item2;
                open.Remove(open.Min);
                if (current == endIdx) break;
                int cx = current % w, cy = current / w;
                foreach (int[] d in new[] { new[] { 1, 0 }, new[] { -1, 0 }, new[] { 0, 1 }, new[] { 0, -1 } })
                {
                    int x = cx + d[0], y = cy + d[1];
                    if (map.GetCellAutotileCollision(x, y) != eTileCollisionType.Free) continue;
                    int next = y * w + x, c = cost[current] + 1;
                    if (cost.ContainsKey(next) && cost[next] <= c) continue;
                    if (cost.ContainsKey(next)) open.Remove(Tuple.Create(cost[next] + h(next), next));
                    cost[next] = c;
                    from[next] = current;
                    open.Add(Tuple.Create(c + h(next), next));
                }
                yield return null;
            }
            if (cost.ContainsKey(endIdx))
                for (int i = endIdx; ; i = from[i])
                {
                    result.computedPath.AddFirst(new MapTileNode { TileIdx = i, Position = RpgMapHelper.GetTileCenterPosition(i % w, i / w) });
                    if (i == startIdx) break;
                }
            yield return result;
        }
    }

    /// <summary>Moves its object by Veloc each frame; Arrive steers toward a point at up to MaxSpeed.</summary>
    public class MovingBehaviour : MonoBehaviour
    {
        public Vector3 Veloc;
        public Vector3 Acc;
        public float MaxSpeed = 1f;

        public void Arrive(Vector3 target)
        {
            Vector3 to = target - transform.position;
            float step = MaxSpeed * Time.deltaTime;
            Veloc = to.magnitude <= step || Time.deltaTime <= 0 ? to / Mathf.Max(Time.deltaTime, 1e-6f) : to.normalized * MaxSpeed;
        }

        void Update()
        {
            Veloc += Acc * Time.deltaTime;
            transform.position += Veloc * Time.deltaTime;
        }
    }

    /// <summary>While enabled, finds the path from its object's cell to TargetPos and walks it through the MovingBehaviour.</summary>
    public class MapPathFindingBehaviour : MonoBehaviour
    {
        public Vector2 TargetPos;
        public bool IsComputingPath { get; private set; }
        public LinkedListNode<IPathNode> CurrentPathNode { get; private set; }
        private LinkedList<IPathNode> path;

        public void ClearPath() { path = null; CurrentPathNode = null; }

        void Update()
        {
            if (path == null)
            {
                IsComputingPath = true;
                IEnumerator search = new MapPathFinding().GetRouteFromToAsync(RpgMapHelper.GetTileIdxByPosition(transform.position), RpgMapHelper.GetTileIdxByPosition(TargetPos));
                while (search.MoveNext()) { }
                path = ((PathFinding.FindingParams)search.Current).computedPath;
                CurrentPathNode = path.First;
                IsComputingPath = false;
            }
            if (CurrentPathNode == null) return;
            GetComponent<MovingBehaviour>().Arrive(CurrentPathNode.Value.Position);
            if (Vector3.Distance(transform.position, CurrentPathNode.Value.Position) < 0.01f && CurrentPathNode.Next != null)
                CurrentPathNode = CurrentPathNode.Next;
        }
    }

    /// <summary>Keeps its object over Target (x and y).</summary>
    public class FollowObjectBehaviour : MonoBehaviour
    {
        public Transform Target;

        void LateUpdate()
        {
            if (Target != null) transform.position = new Vector3(Target.position.x, Target.position.y, transform.position.z);
        }
    }

    /// <summary>
    /// In this stub the class only holds Zoom and PixelToUnits, and no code reads them, so no
    /// camera is changed. The plug-in's controller sets the camera's orthographic size from these
    /// two values.
    /// </summary>
    public class Camera2DController : MonoBehaviour
    {
        public float Zoom = 1f;
        public float PixelToUnits = 100f;
    }

    public class VehicleCharController : MonoBehaviour
    {
    }
}
