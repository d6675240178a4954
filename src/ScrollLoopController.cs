using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 循环滚动列表管理: one ScrollCell copied from cellPrefab each data item, under this object,
/// each bound to its item through init and DataObject. A refresh reuses the cells it has.
/// </summary>
public class ScrollLoopController : MonoBehaviour
{
	public ScrollCell cellPrefab;

	private readonly List<ScrollCell> cells = new List<ScrollCell>();
	private List<cellDataArgs> data = new List<cellDataArgs>();

	/// <summary> The bound items; setting them binds the cells again. </summary>
	public List<cellDataArgs> getData
	{
		get { return data; }
		set { initWithData(value, true); }
	}

	/// <summary> Drops the cells, so that the next data is laid out from the current cellPrefab. </summary>
	public void initScroll()
	{
		foreach (ScrollCell cell in cells) Destroy(cell.gameObject);
		cells.Clear();
	}

	/// <summary> Binds the items; onlyFlash keeps the cells made before, otherwise they are made anew. </summary>
	public void initWithData(List<cellDataArgs> list, bool onlyFlash)
	{
		if (!onlyFlash) initScroll();
		data = list ?? new List<cellDataArgs>();
		for (int i = 0; i < data.Count; i++)
		{
			if (i == cells.Count)
			{
				ScrollCell cell = Instantiate(cellPrefab);
				cell.transform.SetParent(transform, false);
				cells.Add(cell);
			}
			cells[i].gameObject.SetActive(true);
			cells[i].init(this, data[i], i);
			cells[i].DataObject = data[i];
		}
		for (int i = data.Count; i < cells.Count; i++) cells[i].gameObject.SetActive(false);
	}
}
