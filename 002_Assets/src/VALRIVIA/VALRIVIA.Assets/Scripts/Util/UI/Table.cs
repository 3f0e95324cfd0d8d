using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("SQUALL/COMPONENT/TABLE")]
public partial class Table : MonoBehaviour
{
	/// <summary>
	/// Column count, taken from the first row only; a colSpan of 0 counts as 1.
	/// </summary>
	[HideInInspector]
	public int Cols;
	[HideInInspector]
	public int Rows;

	/// <summary>
	/// Horizontal placement of the whole table in K: B leaves it at the origin, C centres it, D
	/// right-aligns it.
	/// </summary>
	public enum DR
	{
		B,
		C,
		D
	}

	public bool FixedTabledLayout;
	public DR tableAlign = DR.B;
	public int tableWidth;
	
	public bool repositionNow = false;
	
	/// <summary>
	/// Grid of Rows by Cols; a spanned Td fills every slot it covers.
	/// </summary>
	private Td[][] aoj;
	
	/**
	 * td들을 주시를 가지고 있어 대응 <br />
	 * 매번 컴포넌트 검색을 수행할 필요가 없어진다
	 */
	private IList<Td> aok = new List<Td>();
	private float[] aol;
	private float[] aom;
	/// <summary>
	/// Holds (Rows+1) by (Cols+1) corners, so the right and bottom edges of the last cells exist
	/// for K.
	/// </summary>
	private global::A.ER[][] aon;
	private IDictionary<UILabel, string> aoo;
	
	/// <summary>
	/// Measure must run after CountCells, because it sizes its arrays from Rows and Cols. The first
	/// layout runs in the next Update, not here.
	/// </summary>
	private void Start()
	{
		CountCells();
		
		InitCells();
		
		Measure();
		
		WatchLabels();
		repositionNow = true;
	}

	private void Update()
	{
		// With ExecuteInEditMode this also runs in the editor, so ticking repositionNow in the
		// inspector re-lays out the table once.
		if (repositionNow)
		{
			repositionNow = false;
			I();
		}
	}

	/**
	 * tr, td의 개수를 셉니다
	 */
	private void CountCells()
	{
		Cols = 0;
		Rows = 0;
		var trs = gameObject.GetComponentsInChildren<Tr>();
		Rows = trs.Length;
		// Expects at least one Tr child; with none, trs[0] throws.
		var tds = trs[0].gameObject.GetComponentsInChildren<Td>();
		foreach (var td in tds)
		{
			var spanValue = td.colSpan;
			if (spanValue == 0)
				spanValue = 1;
			Cols += spanValue;
		}
	}

	private void InitCells()
	{
		
	}

	/**
	 * label의 현재 값을 기록합니다
	 */
	private void WatchLabels()
	{
		aoo = new Dictionary<UILabel, string>();
		var labels = gameObject.GetComponentsInChildren<UILabel>();
		foreach (var label in labels)
		{
			aoo.Add(label, label.text);
		}
	}

	/**
	 * 변경된 label이 있는지 검사하고 있으면 리포지션합니다
	 */
	private void CheckLabels()
	{
		// Iterates over a copy because writing to aoo while enumerating its Keys would invalidate
		// the enumerator.
		var keys = new List<UILabel>(aoo.Keys);
		var hasModified = false;
		foreach (var label in keys)
		{
			var beforeValue = aoo[label];
			if (!beforeValue.Equals(label.text))
			{
				hasModified = true;
				
				aoo[label] = label.text;
			}
		}

		if (hasModified)
			I();
	}

	/**
	 * tr, td의 측정치를 구합니다
	 */
	private void Measure()
	{
		aoj = new Td[Rows][];
		aon = new global::A.ER[Rows + 1][];
		aok = new List<Td>();

		for (var i = 0; i < Rows; i++)
		{
			aoj[i] = new Td[Cols];

			/*
			 * fixed table layout에서 전체 크기를 구할 때 index 1이 부족하여 추가
			 */
			aon[i] = new global::A.ER[Cols + 1];

			if (i + 1 == Rows)
			{
				/*
				 * fixed table layout에서 전체 크기를 구할 때 index 1이 부족하여 추가
				 */
				aon[i + 1] = new global::A.ER[Cols + 1];
			}
				
		}

		MeasureRows();
	}

	/**
	 * 모든 tr의 td를 배치합니다
	 */
	private void MeasureRows()
	{
		var trs = gameObject.GetComponentsInChildren<Tr>();
		for (var i = 0; i < trs.Length; i++)
		{
			MeasureRow(trs[i], i);
		}
	}

	/**
	 * tr의 td를 배치합니다
	 */
	private void MeasureRow(Tr tr, int rowIndex)
	{
		var tds = tr.gameObject.GetComponentsInChildren<Td>();
		var tdList = tds.Cast<Td>().ToList();
		tdList.Sort(CompareByName);

		var skipCnt = 0;
		// skipCnt moves past slots already taken by rowSpans from earlier rows. For example, a
		// row-0 cell with rowSpan 2 in column 0 pushes row 1's first Td to column 1, giving tdId
		// "1_1".
		foreach (var td in tdList)
		{
			aok.Add(td);

			for (var i = 0; i < td.rowSpan; i++)
			{
				for (var j = 0; j < td.colSpan; j++)
				{
					while (aoj[rowIndex + i][skipCnt + j] != null)
					{
						skipCnt++;
					}

					aoj[rowIndex + i][skipCnt + j] = td;
				}
			}

			td.tdId = rowIndex + "_" + skipCnt;
			td.colIndex = skipCnt;
			td.rowIndex = rowIndex;

			skipCnt += td.colSpan;
		}
	}

	/**
	 * table의 위치를 재정렬합니다
	 */
	public void I()
	{
		J();

		K();
	}


	/**
	 * 열의 너비 (aol), 행의 높이 (aom), 칸의 왼쪽 위 위치 (aon) 를 구합니다
	 * 한 칸짜리 td 의 width/height (0 이면 innerWidth/innerHeight) 중 가장 큰 것이 열·행의 크기가 됩니다
	 * fixed table layout 이면 너비가 없는 열들이 tableWidth 의 남은 너비를 나눠 갖습니다
	 */
	private void J()
	{
		aol = new float[Cols];
		aom = new float[Rows];
		foreach (var td in aok)
		{
			float w = td.width > 0 ? td.width : td.innerWidth;
			float h = td.height > 0 ? td.height : td.innerHeight;
			if (td.colSpan <= 1 && td.colIndex < Cols)
				aol[td.colIndex] = Mathf.Max(aol[td.colIndex], w);
			if (td.rowSpan <= 1 && td.rowIndex < Rows)
				aom[td.rowIndex] = Mathf.Max(aom[td.rowIndex], h);
		}

		// Example: widths {50, 0, 30} with tableWidth 200 give used 80 and empty 1, so column 1
		// becomes 120.
		if (FixedTabledLayout && tableWidth > 0)
		{
			float used = 0f;
			int empty = 0;
			for (var j = 0; j < Cols; j++)
			{
				used += aol[j];
				if (aol[j] <= 0f)
					empty++;
			}
			if (empty > 0 && used < tableWidth)
			{
				for (var j = 0; j < Cols; j++)
				{
					if (aol[j] <= 0f)
						aol[j] = (tableWidth - used) / empty;
				}
			}
		}

		float y = 0f;
		for (var i = 0; i <= Rows; i++)
		{
			float x = 0f;
			for (var j = 0; j <= Cols; j++)
			{
				aon[i][j] = new global::A.ER(x, y);
				if (j < Cols)
					x += aol[j];
			}
			if (i < Rows)
				y += aom[i];
		}
	}

	/**
	 * td들을 자기 칸 (span 만큼) 안에 align, verticalAlign 에 맞춰 놓습니다 (y 는 아래로 -)
	 * 표 전체는 tableAlign 에 맞춰 놓입니다 (B 왼쪽, C 가운데, D 오른쪽)
	 */
	private void K()
	{
		// Right edge of row 0, which is the sum of all column widths. For example, a total of 300
		// with C gives a shift of -150.
		float total = aon[0][Cols].B;
		float shift = tableAlign == DR.C ? -total / 2f : (tableAlign == DR.D ? -total : 0f);

		foreach (var td in aok)
		{
			int lastRow = Mathf.Min(td.rowIndex + Mathf.Max(td.rowSpan, 1), Rows);
			int lastCol = Mathf.Min(td.colIndex + Mathf.Max(td.colSpan, 1), Cols);
			var topLeft = aon[td.rowIndex][td.colIndex];
			float cellWidth = aon[td.rowIndex][lastCol].B - topLeft.B;
			float cellHeight = aon[lastRow][td.colIndex].C - topLeft.C;
			float w = td.width > 0 ? td.width : td.innerWidth;
			float h = td.height > 0 ? td.height : td.innerHeight;

			float x = topLeft.B;
			if (td.align == Td.FR.C)
				x += (cellWidth - w) / 2f;
			else if (td.align == Td.FR.D)
				x += cellWidth - w;

			float y = topLeft.C;
			if (td.verticalAlign == Td.GR.C)
				y += (cellHeight - h) / 2f;
			else if (td.verticalAlign == Td.GR.D)
				y += cellHeight - h;

			var pos = td.transform.localPosition;
			// Y grows downward in aon, so it is negated for local space.
			td.transform.localPosition = new Vector3(x + shift, -y, pos.z);
		}
	}

	/// <summary>
	/// Uses string comparison of GameObject names, so "Td10" sorts before "Td2".
	/// </summary>
	private static int CompareByName(Td first, Td second)
	{
		return first.name.CompareTo(second.name);
	}
}
