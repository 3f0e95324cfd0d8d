/*
 * Shows one team slot: job, name and level labels, a rank slider, job icon, altar sprite and a
 * unit model built into unitLayer. setUnit with null only removes the model and leaves the labels
 * as they were. playAnimation plays an attack state, then switches to idle one second later.
 * Clicking sends the unit to the 04_Team object.
 */
using UnityEngine;

public class LobbyTeamUnitCardController : MonoBehaviour
{
		public UILabel jobLabel;
		public UILabel levelLabel;
		public UILabel nameLabel;

		public GameObject unitLayer;

		public UISlider rankSlider;
		public UISprite jobIconSprite;

		public UILabel BuildupPtLabel;
		public GameObject BuildupPtLayer;

		public UISprite AltarSprite;

		public UILabel LvNameLabel;

		public UnitInfo myUnit;

		public GameObject HeroLayer;

		private int position;
		private A.HL unitObject;

		void Start ()
		{
		}

		/// <summary>
		/// Keeps the stored position and empties the slot.
		/// </summary>
		public void clear ()
		{
				setUnit (null, position);
		}

		public void clear (int position)
		{
				setUnit (null, position);
		}

		/// <summary>
		/// Hiding HeroLayer also resets the altar to Altar_0, so AltarSprite must be assigned
		/// whenever HeroLayer is.
		/// </summary>
		public void setHeroLayer (bool dp)
		{
				if( HeroLayer != null)
				{			
						HeroLayer.SetActive (dp);
						if( !dp)
						{
								AltarSprite.spriteName = "Altar_0";
						}
				}
		}

		public void setUnit (UnitInfo unit, int pos)
		{
				myUnit = unit;
				position = pos;
				
				// Old model children are destroyed on every call, including when unit is null.
				Util.GameExtensions.DestroyChildren (unitLayer);
				
				if (myUnit != null) {
						setUnitInfo ();
				}
		} 

		void setUnitInfo ()
		{
				jobLabel.text = myUnit.JOB_NAME;
				nameLabel.text = myUnit.HERO_NAME;
				levelLabel.text = "LV" + myUnit.LEVEL.ToString ();

				if( LvNameLabel != null )
				{
						// With a combined label present, the separate name and level labels are
						// hidden.
						LvNameLabel.text = "[FBF467]LV" + myUnit.LEVEL + "[-] " + myUnit.HERO_NAME;

						nameLabel.gameObject.SetActive( false );
						levelLabel.gameObject.SetActive( false );
				}

				A.SR.B (rankSlider, myUnit);
				// Rank maps onto six steps: rank 3 gives 0.5.
				rankSlider.sliderValue = myUnit.RANK/6f;
				A.KR.B (jobIconSprite, myUnit.JOB_TYPE);
				if (jobLabel.gameObject.activeInHierarchy) {
						jobLabel.transform.parent.SendMessage("arrange");
				}

				unitObject = A.SR.C (myUnit, unitLayer,true, new Vector3 (100, 100, 100), new Vector3 (0, 0, 0));
				
				setBuildUpInfo ();

				if( AltarSprite != null )
				{
						A.SR.B( AltarSprite, myUnit );
				}
		}


		public void playAnimation ()
		{
				if (unitObject == null) {
						return;
				}
				unitObject.C (unitObject.getAttackState (), 1.0f);
				
				// After one second unitIdle passes A.FUB.B to C on the same model.
				Util.GameExtensions.InvokeDelayed (this, unitIdle, 1f);
		}
		
		void unitIdle ()
		{
				if (unitObject == null) {
						return;
				}
				
				unitObject.C (A.FUB.B, 1.0f);
		}

		public void setBuildUpInfo ()
		{
				if (BuildupPtLayer == null) {
						return;
				}

				if (myUnit.BUILDUP_PT > 0) {
						BuildupPtLabel.text = "+" + myUnit.BUILDUP_PT;
						BuildupPtLayer.SetActive (true);
						// The badge shifts right with rank: rank 3 puts it at x = 30.
						BuildupPtLayer.transform.localPosition= new Vector3(6 + myUnit.RANK * 8,BuildupPtLayer.transform.localPosition.y,BuildupPtLayer.transform.localPosition.z);
				} else {
						BuildupPtLayer.SetActive (false);
				}
		}

		/// <summary>
		/// When a HeroLayer exists, the click is forwarded only while it is active.
		/// </summary>
		private void showHeroInfo ()
		{

				if( HeroLayer != null )
				{
						if( HeroLayer.activeSelf )
						{
								GameObject.Find("04_Team").SendMessage("showOwnHeroInfo", myUnit);			
						}
				}
				else
				{
						GameObject.Find("04_Team").SendMessage("showOwnHeroInfo", myUnit);
				}
		}


}
