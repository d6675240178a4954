/*
 * Draws a path as separate line segments, one child LineRenderer object for each pair of
 * neighbouring nodes, and removes the previous path's segments first.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using CreativeSpore.PathFindingLib;
using CreativeSpore.RpgMapEditor;

public class GameLine:MonoBehaviour {
    /// <summary>
    /// 存储线条的集合
    /// </summary>
    private List<GameObject> lines=new List<GameObject>();
    /// <summary>
    /// 线条的宽度
    /// </summary>
    private float width = 0.1f;
    void Start () {
		
	}
	

	void Update () {
		
	}
    public void setPositions(LinkedList<IPathNode> nodes)
    {
       // Without this, segments from an earlier path would stay on screen and in the list.
       clearPosition();
       MapTileNode temp = null;
       int index = 0;
       // Each node is cast to MapTileNode, and temp holds the previous node, so four nodes give
       // three segments.
       foreach (MapTileNode node in nodes)
        {
            if (temp != null)
            {
                GameObject linePrototype =new GameObject("line");
                LineRenderer line = linePrototype.AddComponent<LineRenderer>();
                line.startWidth = width;
                line.endWidth = width;
                line.SetVertexCount(2);
                line.useWorldSpace = false;
                // The material is loaded from Resources again for every segment.
                line.materials = new Material[1] { Resources.Load<Material>("Prefabsnew/Material/GameLine") };
                line.receiveShadows = false;
                     
                if (index > 2)
                {
                    line.SetPosition(0, temp.Position); 
                }
                else
                {
                    line.SetPosition(0, temp.Position);
                }
                line.SetPosition(1, node.Position);
                
                line.textureMode = LineTextureMode.Tile;
                linePrototype.transform.SetParent(transform);
                lines.Add(linePrototype);
            }
            temp = node;
            index++;
        }
    }
    public void clearPosition()
    {
        foreach (GameObject line in lines)
        {
            // This destroys the objects, and then the list is emptied so they are not destroyed
            // twice.
            Destroy(line);
        }
        lines.Clear();
    }
    

}
