/*
 * Lists heroes from ggb whose HERO_IDX is missing from the list returned by gkp as cards in a
 * grid. A HERO_LIST listener only marks the list dirty, and the next OnEnable redraws. OnEnable
 * also reapplies a sort through OnHeroTypeChange or OnOrderChange when a popup's selection differs
 * from the stored sort1 or sort2. Cards are built one frame after the old ones are cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class LockedUnitListController : MonoBehaviour
{
		public UIGrid UnitGrid;
		public GameObject UnitPrefab;

		public DragController dragController;
		public UIPopupList Sort1PopupList;
		public UIPopupList Sort2PopupList;

		/// <summary>
		/// Set by UpdateList so a redraw waits until the panel is enabled.
		/// </summary>
		bool is_draw_time=false;

		/// <summary>
		/// Empty means no sort stored yet, so OnEnable skips reapplying it.
		/// </summary>
		private string sort1 =string.Empty;
		private string sort2 =string.Empty;
	
		/// <summary>
		/// Hero index to card; null until lateDraw first runs.
		/// </summary>
		private Dictionary<int, UnitCardController> unitCardMap;
		private int order_idx;

		void Start ()
		{
		drawUnitList ();

				MainDataManager.instance.addListener(MainDataManager.ListenType.HERO_LIST, this.gameObject, UpdateList);	
		}

		void OnEnable ()
		{
		if (is_draw_time == true) {
			is_draw_time = false;
			drawUnitList ();
		}
		if (unitCardMap != null) {
				if (sort1 != string.Empty) {
						if (sort1 != Sort1PopupList.selection) {
								OnHeroTypeChange (Sort1PopupList.selection);
						}
				}
				if (sort2 != string.Empty) {
						if (sort2 != Sort2PopupList.selection) {
								OnOrderChange(Sort2PopupList.selection);
						}
				}
		}
		}

		void UpdateList ()
		{
				is_draw_time = true;
		}

		/// <summary>
		/// Expects a card for HERO_IDX; a missing key throws.
		/// </summary>
		void setUnitEquipUpdate (UnitInfo unitInfo)
		{
				UnitCardController ucc = unitCardMap[unitInfo.HERO_IDX];
				ucc.setUnitEquipUpdate(unitInfo);	
		}

		private void drawUnitList ()
		{
				clearUnits ();

				Dictionary<int,bool> myHeroDic = new Dictionary<int,bool> ();
				List<UnitInfo> fuis = MainDataManager.GetBattleManager().gkp ();
				foreach (UnitInfo ui in fuis) {
						myHeroDic [ui.HERO_IDX] = true;
				}

				Coroutine cr = StartCoroutine(this.lateDraw (myHeroDic));
		}

		IEnumerator lateDraw(Dictionary<int,bool> myHeroDic)
		{
				// Card building starts on the next frame.
				yield return null;

				unitCardMap = new Dictionary<int, UnitCardController>();

				List<A.KNB> fuis = MainDataManager.GetStageManager().ggb ();

				for (int i = 0; i < fuis.Count; ++i) {
						if (!myHeroDic.ContainsKey (fuis [i].HERO_IDX)) {
								// i is the index in the full ggb list, so skipped heroes leave
								// gaps in the computed positions until UnitReposition.
								makeUnitCard (fuis [i],i);			
						}

				}

		setCountLabel ();

		}



		void setCountLabel ()
		{
		}


		private void clearUnits ()
		{
				Util.GameExtensions.DestroyChildren(UnitGrid);
		}
	

	 

		private void makeUnitCard (A.KNB hero, int i)
		{
				GameObject card = (GameObject)Instantiate (UnitPrefab);
				card.transform.parent = UnitGrid.transform;
		// With maxPerLine 4, cellWidth 100 and cellHeight 120, i = 5 sits at x 100, y -120.
		card.transform.localPosition = new Vector3 (i % UnitGrid.maxPerLine * UnitGrid.cellWidth,
			i / UnitGrid.maxPerLine * -1 * UnitGrid.cellHeight,
			-10);
				card.transform.localScale = new Vector3 (1, 1, 1);
				card.SendMessage ("setHero", hero);

				// A repeated HERO_IDX replaces the earlier card in the map.
				unitCardMap [ hero.HERO_IDX] = card.GetComponent<UnitCardController> ();
		}

		void UnitReposition ()
		{
				UnitGrid.Reposition ();
		}

}
