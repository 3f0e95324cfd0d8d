// Stand-in for NGUI's UITable: stacks its active children in their order, one under the other, when asked
// (Reposition, or repositionNow for the next frame) and when it starts. Widgets have no size here, so each
// row takes the same height.
using UnityEngine;

public class UITable : MonoBehaviour
{
	const float RowHeight = 100f;

	public bool repositionNow = false;

	void Start()
	{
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

	public void Reposition()
	{
		int row = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf)
				continue;
			child.localPosition = new Vector3(0f, -RowHeight * row, child.localPosition.z);
			row++;
		}
	}
}
