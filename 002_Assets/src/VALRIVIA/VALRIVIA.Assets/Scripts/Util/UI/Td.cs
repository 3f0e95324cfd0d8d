/*
 * Holds one table cell's settings: fixed size, spans, alignment, content size, and the grid
 * position Table assigns.
 */
using UnityEngine;

public class Td : MonoBehaviour
{
	public enum FR
	{
		B,
		C,
		D
	}

	public enum GR
	{
		B,
		C,
		D
	}

	public int width;
	public int height;
	public int colSpan = 1;
	public int rowSpan = 1;

	public FR align;
	public GR verticalAlign;

	public float innerWidth;
	public float innerHeight;

	public string tdId = string.Empty;

	public int colIndex;
	public int rowIndex;
}
