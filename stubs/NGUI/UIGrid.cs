// Stand-in for NGUI's UIGrid: lays its active children out in cells, in their order, when asked
// (Reposition; repositionNow or RepositionLater for the next frame) and when it starts.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
	}

	// Where a line starts: at the grid (Left), or centred on it.
	public enum Align
	{
		Left,
		Center,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public Align align = Align.Left;
	// Cells a line before the next line starts; 0: one line.
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow = false;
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

	// Empties the grid: its children are destroyed (at the end of the frame, as Destroy does).
	public void Clear()
	{
		foreach (Transform child in transform)
			Destroy(child.gameObject);
	}

	public void ClearGrid()
	{
		Clear();
	}

	public void RepositionLater()
	{
		repositionNow = true;
	}

	// Places each active child at its cell: along the line by cellWidth (horizontal) or down by cellHeight
	// (vertical), the next line after maxPerLine cells.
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
			Vector3 at = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * (along + shift), -cellHeight * line, 0f)
				: new Vector3(cellWidth * line, -cellHeight * (along + shift), 0f);
			at.z = cells[i].localPosition.z;
			cells[i].localPosition = at;
		}
	}

	// Empties the grid at once: its children are detached now and destroyed at the end of the frame, so that
	// the cells made after it are the only ones laid out.
	public void ALLCLEAR()
	{
		foreach (Transform child in transform)
		{
			child.parent = null;
			Destroy(child.gameObject);
		}
	}

	// The cells are all made: lays them out now, and drops a layout asked for the next frame.
	public void COMPLETE()
	{
		repositionNow = false;
		Reposition();
	}

	public void ClearChild()
	{
		Clear();
	}

	// Applies the grid to the scroll view that holds it: the nearest UIDraggablePanel above the grid goes back to
	// its start, so that the cells laid out next are seen from the first.
	public void ApplyTo()
	{
		UIDraggablePanel draggable = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (draggable != null)
			draggable.ResetPosition();
	}
}
