// Stand-in for CreativeSpore's PathFindingLib: path nodes and the result of a search (MapPathFinding searches the map's grid).
using System.Collections.Generic;
using UnityEngine;

namespace CreativeSpore.PathFindingLib
{
    public interface IPathNode
    {
        Vector3 Position { get; }
    }

    public class PathFinding
    {
        public class FindingParams
        {
            /// <summary>The nodes from start to end; empty when no path exists.</summary>
            public LinkedList<IPathNode> computedPath = new LinkedList<IPathNode>();
        }
    }
}
