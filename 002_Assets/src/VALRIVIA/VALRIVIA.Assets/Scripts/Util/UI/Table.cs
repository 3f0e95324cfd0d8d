using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("SQUALL/COMPONENT/TABLE")]
public partial class Table : MonoBehaviour
{
	[HideInInspector]
	public int Cols;
	[HideInInspector]
	public int Rows;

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
	
	private Td[][] aoj;
	
	/**
	 * td들을 주시를 가지고 있어 대응 <br />
	 * 매번 컴포넌트 검색을 수행할 필요가 없어진다
	 */
	private IList<Td> aok = new List<Td>();
	private float[] aol;
	private float[] aom;
	private global::A.ER[][] aon;
	private IDictionary<UILabel, string> aoo;
	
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


	private static int CompareByName(Td first, Td second)
	{
		return first.name.CompareTo(second.name);
	}
}
