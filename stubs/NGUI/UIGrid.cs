// Stand-in for NGUI's UIGrid: lays its active children out in cells, in their order, when asked
// (Reposition; RepositionLater for the next frame) and when it starts.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	// Where a line starts: at the grid (Left), or centred on it.
	public enum Align
	{
		Left,
		Center,
	}

	public Align align = Align.Left;
	// Cells a line before the next line starts; 0: one line.
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	bool repositionNow;
	public bool autoStartReposition = true;

	void Start()
	{
		if (autoStartReposition)
			Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void RepositionLater()
	{
		repositionNow = true;
	}

	// Places each active child at its cell: along the line by cellWidth, the next line cellHeight lower after
	// maxPerLine cells.
	public void Reposition()
	{
		List<Transform> cells = new List<Transform>();
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf)
				cells.Add(child);
		int perLine = maxPerLine > 0 ? maxPerLine : Mathf.Max(cells.Count, 1);
		for (int i = 0; i < cells.Count; i++)
		{
			int along = i % perLine;
			int line = i / perLine;
			float shift = 0f;
			if (align == Align.Center)
				shift = -(Mathf.Min(perLine, cells.Count - line * perLine) - 1) * 0.5f;
			cells[i].localPosition = new Vector3(cellWidth * (along + shift), -cellHeight * line, cells[i].localPosition.z);
		}
	}
}
