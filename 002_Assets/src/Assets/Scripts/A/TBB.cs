/*
 * Keeps the player's units, items, accessories, attack team and training slots, first filled by a
 * batch of paths queued on one KP and later kept current by incremental requests that pass a
 * last_at watermark and merge the returned rows by sequence number. Each merge rebuilds the
 * derived lists and lookup maps from one keyed dictionary, then fires HZ triggers through Notify
 * so that registered callbacks can react; callbacks whose owning GameObject is gone are dropped at
 * that point. Many action methods (equip, sell, upgrade, compound, recipe) hand a path to a QP
 * request, parse the string reply with LitJson2 and, on success, chain into a refresh of the
 * affected collection before calling the caller's callback. B(Action) has to finish before the
 * query methods are used, since units, userItems, userAccessories and attackTeam stay null until
 * their replies arrive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace A{
	/// <summary>
	/// One instance holds all of the shared roster and equipment state below; only the stat label
	/// fields are static.
	/// </summary>
	public sealed class TBB : FU{
		public enum GZ{
			B,
			C,
			D,
			E,
			G,
			H,
			I,
		}

		/// <summary>
		/// Triggers given to Notify and to listener registration. In this class, C and B follow
		/// every unit-list change, J follows an attack-team change, H, O and G follow an item
		/// merge, and N, O and M follow an accessory merge; O also follows recipe and equip
		/// level-up completion. E and K are not fired anywhere in this class.
		/// </summary>
		public enum HZ{
			B,
			C,
			D,
			E,
			G,
			H,
			I,
			J,
			K,
			M,
			N,
			O,
		}

		/// <summary>
		/// Callback shapes used by the asynchronous methods; IZ is the no-argument form that
		/// listeners and the equip calls store.
		/// </summary>
		public delegate void IZ();
		public delegate void JZ(KNB hero);
		public delegate void KZ(List<KNB> heroes);
		public delegate void LZ(List<global::Item> itemList);
		public delegate void MZ(global::Item item);
		public delegate void NZ(global::UserItem item);
		public delegate void OZ(int val);
		public delegate void PZ(List<global::UnitInfo> list);
		public delegate void QZ(global::UnitInfo unit);
		public delegate void RZ(List<int> list);
		public delegate void SZ(VLB result);
		public delegate void TZ(NMB cr);

		/// <summary>
		/// One registration made by B(HZ, GameObject, IZ). Owner ties its lifetime to a GameObject:
		/// Notify drops the entry once Owner compares equal to null, and in Unity that includes a
		/// destroyed object.
		/// </summary>
		private sealed class Listener{
			public TBB.HZ Trigger;
			public TBB.IZ Callback;
			public GameObject Owner;
		}

		private List<Listener> listeners;
		/// <summary>
		/// Watermarks passed as last_at on incremental list requests. They start at "0", B(Action)
		/// clears them to empty, and an empty value makes gjp, RefreshItems and RefreshAccessories
		/// do a full reload instead of a delta. After each load they hold the greatest STATUS_AT
		/// seen, compared as strings.
		/// </summary>
		private string unitLastAt = "0";
		private string itemLastAt = "0";
		private string accessoryLastAt = "0";
		/// <summary>
		/// units split by HERO_TYPE into heroUnits, monsterUnits and growUnits; a unit of any other
		/// type stays only in units. All four lists are rebuilt together on every unit merge.
		/// </summary>
		private List<global::UnitInfo> units;
		private List<global::UnitInfo> heroUnits;
		private List<global::UnitInfo> monsterUnits;
		private List<global::UnitInfo> growUnits;
		/// <summary>
		/// userItemsBySeq and equippedItemsBySlot are both rebuilt by IndexItems from userItems.
		/// The slot key is OWNER_UNIT_SEQ, an underscore and SLOT, so unit 12 in slot 3 gives
		/// "12_3".
		/// </summary>
		private List<global::UserItem> userItems;
		private Dictionary<long, global::UserItem> userItemsBySeq;
		private Dictionary<string, global::UserItem> equippedItemsBySlot;
		private List<UserAccessory> userAccessories;
		/// <summary>
		/// Rows from unit/attacklist, null until that reply arrives. ApplyAttackTeam and
		/// getAttackTeamMember check for null; gmd and the unit and accessory merges iterate it
		/// directly.
		/// </summary>
		private List<TeamMemberInfo> attackTeam;
		/// <summary>
		/// Built by C(UnitInfo) from the attack team returned by gmd plus an optional sidekick at
		/// POSITION 5.
		/// </summary>
		private List<global::UnitInfo> partyUnits;
		private int maxRank;
		/// <summary>
		/// Lookup by UNIT_SEQ read by glv; replaced through BuildUnitMap after each full unit load
		/// and edited in place by the merges.
		/// </summary>
		private Dictionary<long, global::UnitInfo> unitsBySeq;
		private Dictionary<int, bool> markedIds;
		/// <summary>
		/// Flag maps keyed by hero, item or accessory index, each value "Y". coe takes hero indices
		/// from unit/all_my_heroes plus every unit merged later; cof and cok are created empty; cog
		/// comes from SetExtraHeroFlags; coh and coj take the indices from the all-my-items and
		/// all-my-accessory replies. coh and coi gain an item index the first time it appears in an
		/// item merge, and coj gains the index of any newly seen accessory.
		/// </summary>
		public Dictionary<int, string> coe;
		public Dictionary<int, string> cof;
		public Dictionary<int, string> cog;
		public Dictionary<int, string> coh;
		public Dictionary<int, string> coi;
		public Dictionary<int, string> coj;
		public Dictionary<int, string> cok;
		public string cod = string.Empty;
		private List<global::UnitInfo> sidekickUnits;
		/// <summary>
		/// Selections set by glp, C(UserItem) and glz; ShowAccessoryInfoPopup sets
		/// selectedAccessory before it notifies the view.
		/// </summary>
		private global::UserItem firstSelectedItem;
		private global::UserItem secondSelectedItem;
		private UserAccessory selectedAccessory;
		/// <summary>
		/// storedIntA through storedUnit are plain slots, each written and read only through its
		/// own setter and getter pair; no logic in this class depends on them.
		/// </summary>
		private int storedIntA;
		private long storedSeqA;
		private string storedText = string.Empty;
		private long storedSeqB;
		private long storedSeqC;
		private long storedSeqD;
		private int storedIntB;
		private global::UnitInfo storedUnit;
		/// <summary>
		/// Outcome of the last successful recipe/do_recipe call: the recipe's RECIPE_TYPE and the
		/// reply's LONG_VALUE. S() resets both.
		/// </summary>
		private long recipeResultSeq;
		private string recipeResultType = string.Empty;
		/// <summary>
		/// The equip to leave out of a recipe, set together by B(string, int, long). With
		/// exceptType "ITEM" or "ACCESSORY", exceptEquipSeq lets C(int) or E(int) count that
		/// equipped piece as available, and B(int, bool, Action) passes all three to the request
		/// when useExcept is true.
		/// </summary>
		private int exceptIdx;
		private string exceptType = string.Empty;
		private long exceptEquipSeq;
		private RecipeInfo selectedRecipe;
		/// <summary>
		/// Training rows, indexed by TRAINING_SLOT and by UNIT_SEQ. IndexTrainings rebuilds both
		/// maps, so a later row with the same slot or the same unit replaces an earlier one.
		/// </summary>
		private List<UserTraining> trainings;
		private Dictionary<int, UserTraining> trainingsBySlot;
		private Dictionary<long, UserTraining> trainingsByUnit;
		/// <summary>
		/// Stat labels made by MR.B from fixed Korean stat names. They are static, so every
		/// instance shares them, and V() recomputes them with the same calls.
		/// </summary>
		public static string cph = MR.B( "HP" );
		public static string cpi = MR.B( "물리공격" );
		public static string cpj = MR.B( "마법공격" );
		public static string cpk = MR.B( "치유량" );
		public static string cpl = MR.B( "물리방어" );
		public static string cpm = MR.B( "마법방어" );
		public static string cpn = MR.B( "크리티컬" );
		public static string cpo = MR.B( "공격속도" );
		public static string cpp = MR.B( "적중률" );
		public static string cpq = MR.B( "회피율" );
		public static string cpr = MR.B( "물리관통" );
		public static string cps = MR.B( "마법관통" );
		public static string cpt = MR.B( "피해감소" );
		public static string cpu = MR.B( "스킬속도" );
		public static string cpv = MR.B( "군중제어저항" );
		public static string cpw = MR.B( "상태이상저항" );

		/// <summary>
		/// Only listeners is created here; every data list waits for its first reply.
		/// </summary>
		public TBB(){
			listeners = new List<Listener>();
		}
		/// <summary>
		/// Start-up load. Clears the three watermarks so that later refreshes start with full
		/// reloads, recomputes the stat labels, queues nine paths on one KP, each with its own
		/// reply handler, and calls onLoaded from the completion delegate given to loader.B
		/// whatever bool that delegate receives.
		/// </summary>
		public void B( System.Action onLoaded ){
			unitLastAt = string.Empty;
			itemLastAt = string.Empty;
			accessoryLastAt = string.Empty;
			V();
			KP loader = new KP();
			loader.D( "hero/max_rank", new System.Action<string>( OnMaxRank ) );
			loader.D( "unit/training_list", new System.Action<string>( OnTrainingList ) );
			loader.D( "unit/list", new System.Action<string>( OnUnitList ) );
			loader.D( "unit/attacklist", new System.Action<string>( OnAttackTeam ) );
			loader.D( "item/list", new System.Action<string>( OnItemList ) );
			loader.D( "accessory/list", new System.Action<string>( OnAccessoryList ) );
			loader.D( "unit/all_my_heroes", new System.Action<string>( OnAllMyHeroes ) );
			loader.D( "unit/all_my_items", new System.Action<string>( OnAllMyItems ) );
			loader.D( "unit/all_my_accessory", new System.Action<string>( OnAllMyAccessories ) );
			loader.B( delegate( bool result ){
				onLoaded();
			} );
		}
		/// <summary>
		/// Fires every callback registered for trigger. RemoveAll prunes listeners whose Owner is
		/// null and collects the matching callbacks in one pass; the callbacks run only after that
		/// pass, so a callback that registers a new listener does not change listeners while
		/// RemoveAll is walking it. A listener added during the callbacks is not called for this
		/// trigger.
		/// </summary>
		private void Notify( TBB.HZ trigger ){
			Queue<TBB.IZ> queue = new Queue<TBB.IZ>();
			listeners.RemoveAll( delegate( Listener listener ){
				if( listener.Owner == null ){
					return true;
				}
				if( trigger == listener.Trigger ){
					queue.Enqueue( listener.Callback );
				}
				return false;
			} );
			foreach( TBB.IZ callback in queue ){
				callback();
			}
		}
		public void B( TBB.GZ refresh ){
			switch( refresh ){
			// The unit case goes through gjp, which chooses between a full and an incremental
			// load.
			case TBB.GZ.B:
				gjp();
				break;
			case TBB.GZ.C:
				RefreshAttackTeam();
				break;
			case TBB.GZ.D:
				Notify( TBB.HZ.D );
				break;
			case TBB.GZ.E:
				RefreshItems();
				break;
			case TBB.GZ.G:
				RefreshAccessories();
				break;
			case TBB.GZ.H:
				Notify( TBB.HZ.I );
				break;
			case TBB.GZ.I:
				Notify( TBB.HZ.O );
				break;
			default:
				break;
			}
		}
		/// <summary>
		/// Duplicates are allowed, and a callback runs once for each registration. There is no
		/// explicit unregister; an entry goes away only after owner becomes null.
		/// </summary>
		public void B( TBB.HZ trigger, GameObject owner, TBB.IZ callback ){
			Listener listener = new Listener();
			listener.Callback = callback;
			listener.Trigger = trigger;
			listener.Owner = owner;
			listeners.Add( listener );
		}
		/// <summary>
		/// RANK from the hero/max_rank reply; 0 until that reply arrives.
		/// </summary>
		public int B(){
			return maxRank;
		}
		private void OnMaxRank( string response ){
			RankInfo rankInfo = LitJson2.JsonMapper.ToObject<RankInfo>( response );
			maxRank = rankInfo.RANK;
		}
		/// <summary>
		/// An empty unitLastAt means there is no baseline, so the full unit/list reply replaces
		/// everything; otherwise the delta path B(Action&lt;VLB&gt;) merges the rows with a
		/// callback that does nothing.
		/// </summary>
		public void gjp(){
			if( unitLastAt == string.Empty ){
				QP request = new QP( "unit/list" );
				request.B( new YO.VO( OnUnitList ), null );
			}else{
				B( delegate( VLB result ){
				} );
			}
		}
		/// <summary>
		/// Incremental unit fetch: adds unitLastAt as last_at and merges the reply in
		/// OnUnitListUpdate, which calls onDone before firing HZ.C and HZ.B. Compound, rank-up,
		/// sell, exchange and training calls chain onto this to refresh units after success.
		/// </summary>
		public void B( System.Action<VLB> onDone ){
			QP request = new QP( "unit/list" );
			request.C( "last_at", unitLastAt );
			request.B( new YO.VO( delegate( string response ){
				OnUnitListUpdate( response, onDone );
			} ), null );
		}
		/// <summary>
		/// Counts units flagged IS_NEW "Y"; the merges set that flag on any UNIT_SEQ not seen
		/// before.
		/// </summary>
		public int C(){
			int count = 0;
			foreach( global::UnitInfo unit in units ){
				if( unit.IS_NEW == "Y" ){
					count++;
				}
			}
			return count;
		}
		/// <summary>
		/// Full replacement: deserializes the list, puts each unit in its type list, marks its
		/// HERO_IDX in coe when coe exists, and keeps the greatest STATUS_AT as the new watermark.
		/// For STATUS_AT values "5" and "7", the local lastAt goes from "0" to "5" to "7".
		/// </summary>
		private void OnUnitList( string response ){
			units = new List<global::UnitInfo>();
			heroUnits = new List<global::UnitInfo>();
			monsterUnits = new List<global::UnitInfo>();
			growUnits = new List<global::UnitInfo>();
			units = LitJson2.JsonMapper.ToObject<List<global::UnitInfo>>( response );
			string lastAt = "0";
			foreach( global::UnitInfo unit in units ){
				lastAt = lastAt.CompareTo( unit.STATUS_AT ) > 0 ? lastAt : unit.STATUS_AT;
				if( unit.HERO_TYPE == "HERO" ){
					heroUnits.Add( unit );
				}else if( unit.HERO_TYPE == "MONSTER" ){
					monsterUnits.Add( unit );
				}else if( unit.HERO_TYPE == "GROW" ){
					growUnits.Add( unit );
				}
				if( coe != null ){
					coe[unit.HERO_IDX] = "Y";
				}
			}
			// unitsBySeq is rebuilt before the triggers because glv and the delta merges read it.
			// The triggers come last so that listeners see the finished state.
			unitsBySeq = BuildUnitMap();
			unitLastAt = lastAt;
			Notify( TBB.HZ.C );
			Notify( TBB.HZ.B );
		}
		/// <summary>
		/// Merges changed rows into the current roster. A row with DELETED "Y" is removed by
		/// UNIT_SEQ; any other row replaces or adds its unit, with IS_NEW "Y" when its UNIT_SEQ was
		/// absent. Every row gets UPDATED set to true.
		/// </summary>
		private void OnUnitListUpdate( string response, System.Action<VLB> onDone ){
			List<global::UnitInfo> changed = new List<global::UnitInfo>();
			List<global::UnitInfo> received = LitJson2.JsonMapper.ToObject<List<global::UnitInfo>>( response );
			foreach( global::UnitInfo unit in received ){
				changed.Add( unit );
			}
			if( changed.Count > 0 ){
				// Sequences currently in the attack team; if any changed row matches one, HZ.J
				// fires after the merge.
				Dictionary<long, bool> teamSeqs = new Dictionary<long, bool>();
				foreach( TeamMemberInfo member in attackTeam ){
					teamSeqs[member.UNIT_SEQ] = true;
				}
				bool teamChanged = false;
				// The map is built from units before it is edited, and units is then recreated
				// from the map's values, so afterwards the list and the map hold the same units.
				unitsBySeq = BuildUnitMap();
				foreach( global::UnitInfo unit in changed ){
					if( teamSeqs.ContainsKey( unit.UNIT_SEQ ) ){
						teamChanged = true;
					}
					unit.UPDATED = true;
					if( unit.DELETED == "Y" ){
						unitsBySeq.Remove( unit.UNIT_SEQ );
					}else{
						if( !unitsBySeq.ContainsKey( unit.UNIT_SEQ ) ){
							unit.IS_NEW = "Y";
						}
						unitsBySeq[unit.UNIT_SEQ] = unit;
						// Marks the hero index in coe for every row that is kept.
						coe[unit.HERO_IDX] = "Y";
					}
				}
				units = new List<global::UnitInfo>( unitsBySeq.Values );
				heroUnits = new List<global::UnitInfo>();
				monsterUnits = new List<global::UnitInfo>();
				growUnits = new List<global::UnitInfo>();
				foreach( global::UnitInfo unit in units ){
					if( unit.HERO_TYPE == "HERO" ){
						heroUnits.Add( unit );
					}else if( unit.HERO_TYPE == "MONSTER" ){
						monsterUnits.Add( unit );
					}else if( unit.HERO_TYPE == "GROW" ){
						growUnits.Add( unit );
					}
					// The watermark advances over all units, not only the changed rows, so it ends
					// at the greatest STATUS_AT in the roster.
					unitLastAt = unitLastAt.CompareTo( unit.STATUS_AT ) > 0 ? unitLastAt : unit.STATUS_AT;
				}
				// Team flags are reapplied because a merged row is a new object that has not yet
				// been given its ATTACK_TEAM and POSITION.
				ApplyAttackTeam();
				if( teamChanged ){
					Notify( TBB.HZ.J );
				}
			}
			// onDone runs even for an empty reply, always with RESULT true, and before HZ.C and
			// HZ.B fire.
			VLB result = new VLB();
			result.RESULT = true;
			onDone( result );
			Notify( TBB.HZ.C );
			Notify( TBB.HZ.B );
		}
		/// <summary>
		/// Same merge as OnUnitListUpdate for one unit already in hand, with no request, no
		/// watermark change and no callback. A unit whose DELETED is "Y" is removed.
		/// </summary>
		public void B( global::UnitInfo updatedUnit ){
			List<global::UnitInfo> changed = new List<global::UnitInfo>();
			foreach( global::UnitInfo unit in new List<global::UnitInfo>{ updatedUnit } ){
				changed.Add( unit );
			}
			if( changed.Count > 0 ){
				Dictionary<long, bool> teamSeqs = new Dictionary<long, bool>();
				foreach( TeamMemberInfo member in attackTeam ){
					teamSeqs[member.UNIT_SEQ] = true;
				}
				bool teamChanged = false;
				unitsBySeq = BuildUnitMap();
				foreach( global::UnitInfo unit in changed ){
					if( teamSeqs.ContainsKey( unit.UNIT_SEQ ) ){
						teamChanged = true;
					}
					unit.UPDATED = true;
					if( unit.DELETED == "Y" ){
						unitsBySeq.Remove( unit.UNIT_SEQ );
					}else{
						if( !unitsBySeq.ContainsKey( unit.UNIT_SEQ ) ){
							unit.IS_NEW = "Y";
						}
						unitsBySeq[unit.UNIT_SEQ] = unit;
						coe[unit.HERO_IDX] = "Y";
					}
				}
				units = new List<global::UnitInfo>( unitsBySeq.Values );
				heroUnits = new List<global::UnitInfo>();
				monsterUnits = new List<global::UnitInfo>();
				growUnits = new List<global::UnitInfo>();
				foreach( global::UnitInfo unit in units ){
					if( unit.HERO_TYPE == "HERO" ){
						heroUnits.Add( unit );
					}else if( unit.HERO_TYPE == "MONSTER" ){
						monsterUnits.Add( unit );
					}else if( unit.HERO_TYPE == "GROW" ){
						growUnits.Add( unit );
					}
				}
				ApplyAttackTeam();
				if( teamChanged ){
					Notify( TBB.HZ.J );
				}
			}
			Notify( TBB.HZ.C );
			Notify( TBB.HZ.B );
		}
		/// <summary>
		/// Replaces markedIds with one true entry for each id; repeated ids collapse into one
		/// entry.
		/// </summary>
		public void B( List<int> ids ){
			markedIds = new Dictionary<int, bool>();
			foreach( int id in ids ){
				markedIds[id] = true;
			}
		}
		public bool B( int id ){
			return false;
		}
		/// <summary>
		/// Copies every public field of UnitInfo from source onto target by reflection, then reads
		/// the non-public instance field "level" from source and assigns it through LEVEL.
		/// </summary>
		public void C( global::UnitInfo target, global::UnitInfo source ){
			target.HERO_IDX = source.HERO_IDX;
			target.JOB_IDX = source.JOB_IDX;
			Type unitType = typeof( global::UnitInfo );
			foreach( FieldInfo field in unitType.GetFields() ){
				field.SetValue( target, field.GetValue( source ) );
			}
			target.HERO_IDX = source.HERO_IDX;
			target.JOB_IDX = source.JOB_IDX;
			target.LEVEL = (int)unitType.GetField( "level", BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( source );
		}
		/// <summary>
		/// Same choice between full load and delta as gjp, keyed on itemLastAt and going through
		/// C(Action&lt;VLB&gt;).
		/// </summary>
		private void RefreshItems(){
			if( itemLastAt == string.Empty ){
				QP request = new QP( "item/list" );
				request.B( new YO.VO( OnItemList ), null );
			}else{
				C( delegate( VLB result ){
				} );
			}
		}
		/// <summary>
		/// Incremental item fetch with itemLastAt as last_at; the reply goes to OnItemListUpdate.
		/// </summary>
		public void C( System.Action<VLB> onDone ){
			QP request = new QP( "item/list" );
			request.C( "last_at", itemLastAt );
			request.B( new YO.VO( delegate( string response ){
				OnItemListUpdate( response, onDone );
			} ), null );
		}
		/// <summary>
		/// Counts items flagged IS_NEW "Y", which only the incremental merge sets.
		/// </summary>
		public int gld(){
			int count = 0;
			foreach( global::UserItem userItem in userItems ){
				if( userItem.IS_NEW == "Y" ){
					count++;
				}
			}
			return count;
		}
		/// <summary>
		/// Full item replacement followed by IndexItems. No trigger fires on this path, unlike the
		/// delta merge.
		/// </summary>
		private void OnItemList( string response ){
			userItems = LitJson2.JsonMapper.ToObject<List<global::UserItem>>( response );
			IndexItems();
		}
		/// <summary>
		/// Sorts userItems with UserItem.CompareTo, rebuilds both lookups and raises itemLastAt to
		/// the greatest STATUS_AT. An item with OWNER_UNIT_SEQ of 0 or less gets no slot entry; if
		/// two items share a unit and slot, the later one in sorted order wins.
		/// </summary>
		private void IndexItems(){
			userItems.Sort( delegate( global::UserItem left, global::UserItem right ){
				return left.CompareTo( right );
			} );
			userItemsBySeq = new Dictionary<long, global::UserItem>();
			equippedItemsBySlot = new Dictionary<string, global::UserItem>();
			foreach( global::UserItem userItem in userItems ){
				userItemsBySeq[userItem.USER_ITEM_SEQ] = userItem;
				if( userItem.OWNER_UNIT_SEQ > 0L ){
					equippedItemsBySlot[userItem.OWNER_UNIT_SEQ + "_" + userItem.SLOT] = userItem;
				}
				// itemLastAt is not reset here and only rises; after B(Action) clears it, the
				// empty string sorts below any non-empty STATUS_AT.
				itemLastAt = itemLastAt.CompareTo( userItem.STATUS_AT ) > 0 ? itemLastAt : userItem.STATUS_AT;
			}
		}
		/// <summary>
		/// itemsBySeq is the same dictionary as userItemsBySeq, so the rows edit it in place;
		/// userItems is then rebuilt from it, and IndexItems replaces userItemsBySeq with a new
		/// dictionary.
		/// </summary>
		private void OnItemListUpdate( string response, System.Action<VLB> onDone ){
			Dictionary<long, global::UserItem> itemsBySeq = userItemsBySeq;
			foreach( global::UserItem userItem in LitJson2.JsonMapper.ToObject<List<global::UserItem>>( response ) ){
				if( userItem.DELETED == "Y" ){
					itemsBySeq.Remove( userItem.USER_ITEM_SEQ );
				}else{
					if( !itemsBySeq.ContainsKey( userItem.USER_ITEM_SEQ ) ){
						userItem.IS_NEW = "Y";
						// coh marks an item index once. The first new item that brings an unseen
						// index also records it in coi, so coi holds indices first met since the
						// last unit/all_my_items reply.
						if( !coh.ContainsKey( userItem.ITEM_IDX ) ){
							coh[userItem.ITEM_IDX] = "Y";
							coi[userItem.ITEM_IDX] = "Y";
						}
					}
					itemsBySeq[userItem.USER_ITEM_SEQ] = userItem;
				}
			}
			userItems = new List<global::UserItem>( itemsBySeq.Values );
			IndexItems();
			VLB result = new VLB();
			result.RESULT = true;
			onDone( result );
			// onDone runs before the three triggers, always with RESULT true.
			Notify( TBB.HZ.H );
			Notify( TBB.HZ.O );
			Notify( TBB.HZ.G );
		}
		/// <summary>
		/// Counts every copy of itemIdx, equipped or not.
		/// </summary>
		public int gkw( int itemIdx ){
			int count = 0;
			foreach( global::UserItem userItem in userItems ){
				if( userItem.ITEM_IDX == itemIdx ){
					count++;
				}
			}
			return count;
		}
		/// <summary>
		/// Counts copies of itemIdx at or above ITEM.MAX_LEVEL that are free to use: unequipped,
		/// owned by a UNIT_SEQ that glv cannot find, or the equipped piece set as the "ITEM"
		/// exception. With three maxed copies, one of them on a known unit and not excepted, the
		/// result is 2.
		/// </summary>
		public int C( int itemIdx ){
			int count = 0;
			foreach( global::UserItem userItem in userItems ){
				if( userItem.ITEM_IDX == itemIdx ){
					if( userItem.LEVEL >= userItem.ITEM.MAX_LEVEL ){
						if( userItem.OWNER_UNIT_SEQ == 0L || ( glv( userItem.OWNER_UNIT_SEQ ) == null || ( exceptType == "ITEM" && exceptEquipSeq == userItem.USER_ITEM_SEQ ) ) ){
							count++;
						}
					}
				}
			}
			return count;
		}
		/// <summary>
		/// Counts every accessory with accessoryIdx, equipped or not.
		/// </summary>
		public int D( int accessoryIdx ){
			int count = 0;
			foreach( UserAccessory accessory in userAccessories ){
				if( accessory.ACCESSORY_IDX == accessoryIdx ){
					count++;
				}
			}
			return count;
		}
		/// <summary>
		/// Accessory form of C(int): counts maxed copies that are unequipped, owned by an unknown
		/// unit, or set as the "ACCESSORY" exception.
		/// </summary>
		public int E( int accessoryIdx ){
			int count = 0;
			foreach( UserAccessory accessory in userAccessories ){
				if( accessory.ACCESSORY_IDX == accessoryIdx ){
					if( accessory.LEVEL >= accessory.ACCESSORY.MAX_LEVEL ){
						if( accessory.OWNER_UNIT_SEQ == 0L || ( glv( accessory.OWNER_UNIT_SEQ ) == null || ( exceptType == "ACCESSORY" && exceptEquipSeq == accessory.USER_ACCESSORY_SEQ ) ) ){
							count++;
						}
					}
				}
			}
			return count;
		}
		/// <summary>
		/// Returns the stored list. A merge assigns a new list to the field, so a reference kept
		/// across a refresh no longer follows later updates.
		/// </summary>
		public List<global::UserItem> gjq(){
			return userItems;
		}
		/// <summary>
		/// Items whose SLOT equals slot, equipped or not.
		/// </summary>
		public List<global::UserItem> gkx( int slot ){
			List<global::UserItem> list = new List<global::UserItem>();
			foreach( global::UserItem userItem in userItems ){
				if( userItem.SLOT == slot ){
					list.Add( userItem );
				}
			}
			return list;
		}
		/// <summary>
		/// Wraps every item and then every accessory in UserEquip, so items come first.
		/// </summary>
		public List<global::UserEquip> gjr(){
			List<global::UserEquip> list = new List<global::UserEquip>();
			foreach( global::UserItem userItem in userItems ){
				list.Add( new global::UserEquip( userItem ) );
			}
			foreach( UserAccessory accessory in userAccessories ){
				list.Add( new global::UserEquip( accessory ) );
			}
			return list;
		}
		/// <summary>
		/// Items for slot that match the unit's JOB_TYPE, have a RANK no higher than the unit's and
		/// are not already on this unit; items equipped on other units are included.
		/// </summary>
		public List<global::UserItem> B( global::UnitInfo unit, int slot ){
			List<global::UserItem> list = new List<global::UserItem>();
			foreach( global::UserItem userItem in userItems ){
				if( userItem.SLOT == slot ){
					if( userItem.JOB_TYPE == unit.JOB_TYPE ){
						if( userItem.RANK <= unit.RANK && userItem.OWNER_UNIT_SEQ != unit.UNIT_SEQ ){
							list.Add( userItem );
						}
					}
				}
			}
			return list;
		}
		/// <summary>
		/// Every other item with RANK at most target.RANK, in any slot and for any job.
		/// </summary>
		public List<global::UserItem> B( global::UserItem target ){
			List<global::UserItem> list = new List<global::UserItem>();
			foreach( global::UserItem userItem in userItems ){
				if( userItem.RANK <= target.RANK ){
					if( userItem.USER_ITEM_SEQ != target.USER_ITEM_SEQ ){
						list.Add( userItem );
					}
				}
			}
			return list;
		}
		/// <summary>
		/// Returns 1 as soon as an unequipped item of this slot and job outranks equipped without
		/// exceeding the unit's rank, and 0 otherwise. With unit rank 4 and equipped rank 2, a free
		/// rank-3 item gives 1 and a rank-5 item does not count.
		/// </summary>
		public int B( int slot, global::UnitInfo unit, global::UserItem equipped ){
			int result = 0;
			foreach( global::UserItem userItem in userItems ){
				if( unit.JOB_TYPE == userItem.JOB_TYPE ){
					if( userItem.SLOT == slot ){
						if( unit.RANK >= userItem.RANK && equipped.USER_ITEM_SEQ != userItem.USER_ITEM_SEQ ){
							if( equipped.RANK < userItem.RANK && userItem.OWNER_UNIT_SEQ == 0L ){
								return 1;
							}
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// 1 if any unequipped item of this slot and job has a RANK at or below the unit's,
		/// whatever is equipped now.
		/// </summary>
		public int B( int slot, global::UnitInfo unit ){
			int result = 0;
			foreach( global::UserItem userItem in userItems ){
				if( userItem.SLOT == slot ){
					if( unit.RANK >= userItem.RANK && userItem.OWNER_UNIT_SEQ == 0L ){
						if( unit.JOB_TYPE == userItem.JOB_TYPE ){
							return 1;
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Like the check above, but it compares against the unit's current item in slot; an empty
		/// slot counts as rank 0, so any eligible free item gives 1.
		/// </summary>
		public int C( int slot, global::UnitInfo unit ){
			int result = 0;
			global::UserItem equipped = unit.GetUserItem( slot );
			int equippedRank;
			if( equipped == null ){
				equippedRank = 0;
			}else{
				equippedRank = equipped.RANK;
			}
			foreach( global::UserItem userItem in userItems ){
				if( userItem.SLOT == slot ){
					if( unit.RANK >= userItem.RANK && userItem.OWNER_UNIT_SEQ == 0L ){
						if( unit.JOB_TYPE == userItem.JOB_TYPE ){
							if( equippedRank < userItem.RANK ){
								return 1;
							}
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Accessory form using GRADE: the accessory compared is always ITEM_5, whatever slot is,
		/// and no job filter applies. Returns 1 when a free accessory's GRADE is above the equipped
		/// one's (0 when none is equipped) and at most the unit's RANK.
		/// </summary>
		public int D( int slot, global::UnitInfo unit ){
			UserAccessory equipped = unit.ITEM_5;
			int equippedRank = 0;
			if( equipped != null ){
				equippedRank = equipped.GRADE;
			}
			int result = 0;
			foreach( UserAccessory accessory in userAccessories ){
				if( unit.RANK >= accessory.GRADE ){
					if( equippedRank < accessory.GRADE && accessory.OWNER_UNIT_SEQ == 0L ){
						return 1;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Same choice between full load and delta as gjp, keyed on accessoryLastAt.
		/// </summary>
		private void RefreshAccessories(){
			if( accessoryLastAt == string.Empty ){
				QP request = new QP( "accessory/list" );
				request.B( new YO.VO( OnAccessoryList ), null );
			}else{
				D( delegate( VLB result ){
				} );
			}
		}
		/// <summary>
		/// Incremental accessory fetch with accessoryLastAt as last_at; the reply goes to
		/// OnAccessoryListUpdate.
		/// </summary>
		public void D( System.Action<VLB> onDone ){
			QP request = new QP( "accessory/list" );
			request.C( "last_at", accessoryLastAt );
			request.B( new YO.VO( delegate( string response ){
				OnAccessoryListUpdate( response, onDone );
			} ), null );
		}
		/// <summary>
		/// Full replacement, sorted with UserAccessory.CompareTo; raises accessoryLastAt to the
		/// greatest STATUS_AT and fires no trigger.
		/// </summary>
		private void OnAccessoryList( string response ){
			userAccessories = LitJson2.JsonMapper.ToObject<List<UserAccessory>>( response );
			userAccessories.Sort( delegate( UserAccessory left, UserAccessory right ){
				return left.CompareTo( right );
			} );
			foreach( UserAccessory accessory in userAccessories ){
				accessoryLastAt = accessoryLastAt.CompareTo( accessory.STATUS_AT ) > 0 ? accessoryLastAt : accessory.STATUS_AT;
			}
		}
		/// <summary>
		/// Counts accessories flagged IS_NEW "Y" by the incremental merge.
		/// </summary>
		public int gli(){
			int count = 0;
			foreach( UserAccessory accessory in userAccessories ){
				if( accessory.IS_NEW == "Y" ){
					count++;
				}
			}
			return count;
		}
		/// <summary>
		/// Starts from a fresh map built from userAccessories, applies the rows, rebuilds and sorts
		/// the list, and raises the watermark over every remaining accessory. teamChanged is judged
		/// from the OWNER_UNIT_SEQ in each returned row.
		/// </summary>
		private void OnAccessoryListUpdate( string response, System.Action<VLB> onDone ){
			List<UserAccessory> received = LitJson2.JsonMapper.ToObject<List<UserAccessory>>( response );
			Dictionary<long, UserAccessory> accessoriesBySeq = BuildAccessoryMap();
			Dictionary<long, bool> teamSeqs = new Dictionary<long, bool>();
			foreach( TeamMemberInfo member in attackTeam ){
				teamSeqs[member.UNIT_SEQ] = true;
			}
			bool teamChanged = false;
			unitsBySeq = BuildUnitMap();
			foreach( UserAccessory accessory in received ){
				if( teamSeqs.ContainsKey( accessory.OWNER_UNIT_SEQ ) ){
					teamChanged = true;
				}
				if( accessory.DELETED == "Y" ){
					// Removal of a sequence that is not present is skipped.
					if( accessoriesBySeq.ContainsKey( accessory.USER_ACCESSORY_SEQ ) ){
						accessoriesBySeq.Remove( accessory.USER_ACCESSORY_SEQ );
					}
				}else{
					if( !accessoriesBySeq.ContainsKey( accessory.USER_ACCESSORY_SEQ ) ){
						// A newly seen accessory is flagged, and its index is marked in coj each
						// time, unlike the one-time coh check for items.
						accessory.IS_NEW = "Y";
						coj[accessory.ACCESSORY_IDX] = "Y";
					}
					accessoriesBySeq[accessory.USER_ACCESSORY_SEQ] = accessory;
				}
			}
			userAccessories = new List<UserAccessory>();
			foreach( KeyValuePair<long, UserAccessory> entry in accessoriesBySeq ){
				userAccessories.Add( entry.Value );
				accessoryLastAt = accessoryLastAt.CompareTo( entry.Value.STATUS_AT ) > 0 ? accessoryLastAt : entry.Value.STATUS_AT;
			}
			userAccessories.Sort( delegate( UserAccessory left, UserAccessory right ){
				return left.CompareTo( right );
			} );
			VLB result = new VLB();
			result.RESULT = true;
			// onDone comes first with RESULT true, then N, O and M, and J last, only when a team
			// member's accessory changed.
			onDone( result );
			Notify( TBB.HZ.N );
			Notify( TBB.HZ.O );
			Notify( TBB.HZ.M );
			if( teamChanged ){
				Notify( TBB.HZ.J );
			}
		}
		/// <summary>
		/// Returns the stored list; a merge replaces the field, so a kept reference goes stale
		/// after a refresh.
		/// </summary>
		public List<UserAccessory> gjs(){
			return userAccessories;
		}
		/// <summary>
		/// Accessories with a GRADE no higher than rank, equipped or not.
		/// </summary>
		public List<UserAccessory> gky( int rank ){
			List<UserAccessory> list = new List<UserAccessory>();
			foreach( UserAccessory accessory in userAccessories ){
				if( accessory.GRADE <= rank ){
					list.Add( accessory );
				}
			}
			return list;
		}
		/// <summary>
		/// Linear search by USER_ACCESSORY_SEQ; null when nothing matches.
		/// </summary>
		public UserAccessory B( long accessorySeq ){
			foreach( UserAccessory accessory in userAccessories ){
				if( accessory.USER_ACCESSORY_SEQ == accessorySeq ){
					return accessory;
				}
			}
			return null;
		}
		/// <summary>
		/// Every other accessory whose GRADE is at most the target's.
		/// </summary>
		public List<UserAccessory> B( UserAccessory target ){
			List<UserAccessory> list = new List<UserAccessory>();
			foreach( UserAccessory accessory in userAccessories ){
				if( accessory.USER_ACCESSORY_SEQ != target.USER_ACCESSORY_SEQ ){
					if( accessory.GRADE <= target.GRADE ){
						list.Add( accessory );
					}
				}
			}
			return list;
		}
		/// <summary>
		/// First accessory owned by ownerUnitSeq. An ownerUnitSeq of 0 returns null at once, so an
		/// unequipped accessory is never returned.
		/// </summary>
		public UserAccessory C( long ownerUnitSeq ){
			if( ownerUnitSeq == 0L ){
				return null;
			}
			foreach( UserAccessory accessory in userAccessories ){
				if( accessory.OWNER_UNIT_SEQ == ownerUnitSeq ){
					return accessory;
				}
			}
			return null;
		}
		public int G( int accessoryIdx ){
			int count = 0;
			foreach( UserAccessory accessory in userAccessories ){
				if( accessory.ACCESSORY_IDX == accessoryIdx ){
					count++;
				}
			}
			return count;
		}
		private List<global::UnitInfo> gke( string response ){
			return LitJson2.JsonMapper.ToObject<List<global::UnitInfo>>( response );
		}
		/// <summary>
		/// Fetches the whole attack team; there is no watermark on this path.
		/// </summary>
		private void RefreshAttackTeam(){
			QP request = new QP( "unit/attacklist" );
			request.B( new YO.VO( OnAttackTeam ), null );
		}
		/// <summary>
		/// Replaces the team, stamps the units and then fires J, so listeners read the updated
		/// ATTACK_TEAM and POSITION values.
		/// </summary>
		private void OnAttackTeam( string response ){
			attackTeam = LitJson2.JsonMapper.ToObject<List<TeamMemberInfo>>( response );
			ApplyAttackTeam();
			Notify( TBB.HZ.J );
		}
		/// <summary>
		/// Clears ATTACK_TEAM and POSITION on every unit, then sets ATTACK_TEAM to 1 and the row's
		/// POSITION for each team row whose UNIT_SEQ is in units; rows for unknown units are
		/// skipped. Only heroUnits is re-sorted afterwards with UnitInfo.CompareTo.
		/// </summary>
		public void ApplyAttackTeam(){
			if( attackTeam == null ){
				return;
			}
			Dictionary<long, global::UnitInfo> unitMap = BuildUnitMap();
			foreach( global::UnitInfo unit in units ){
				unit.ATTACK_TEAM = 0;
				unit.POSITION = 0;
			}
			foreach( TeamMemberInfo member in attackTeam ){
				if( unitMap.ContainsKey( member.UNIT_SEQ ) ){
					global::UnitInfo unitInfo = unitMap[member.UNIT_SEQ];
					unitInfo.ATTACK_TEAM = 1;
					unitInfo.POSITION = member.POSITION;
				}
			}
			heroUnits.Sort( delegate( global::UnitInfo left, global::UnitInfo right ){
				return left.CompareTo( right );
			} );
		}
		private void OnAllMyHeroes( string response ){
			gkf( response );
		}
		/// <summary>
		/// Replaces coe with one "Y" for each returned hero index and resets cof to empty. It
		/// always returns true, so C(Action) always calls its callback once a reply arrives.
		/// </summary>
		private bool gkf( string response ){
			List<int> heroIdxs = LitJson2.JsonMapper.ToObject<List<int>>( response );
			coe = new Dictionary<int, string>();
			cof = new Dictionary<int, string>();
			foreach( int heroIdx in heroIdxs ){
				coe[heroIdx] = "Y";
			}
			return true;
		}
		/// <summary>
		/// Replaces cog with one "Y" for each given hero index.
		/// </summary>
		private void SetExtraHeroFlags( List<int> heroIdxs ){
			cog = new Dictionary<int, string>();
			foreach( int heroIdx in heroIdxs ){
				cog[heroIdx] = "Y";
			}
		}
		public Dictionary<int, string> gjt(){
			return coe;
		}
		public Dictionary<int, string> gko(){
			return cof;
		}
		public Dictionary<int, string> gle(){
			return cog;
		}
		/// <summary>
		/// Reloads coh from unit/all_my_items; the handler also resets coi to empty.
		/// </summary>
		public void J(){
			QP request = new QP( "unit/all_my_items" );
			request.B( new YO.VO( OnAllMyItems ), null );
		}
		private void OnAllMyItems( string response ){
			List<int> itemIdxs = LitJson2.JsonMapper.ToObject<List<int>>( response );
			coh = new Dictionary<int, string>();
			coi = new Dictionary<int, string>();
			foreach( int itemIdx in itemIdxs ){
				coh[itemIdx] = "Y";
			}
		}
		/// <summary>
		/// Reloads coj from unit/all_my_accessory; the handler also resets cok to empty.
		/// </summary>
		private void RequestAllMyAccessories(){
			QP request = new QP( "unit/all_my_accessory" );
			request.B( new YO.VO( OnAllMyAccessories ), null );
		}
		private void OnAllMyAccessories( string response ){
			List<int> accessoryIdxs = LitJson2.JsonMapper.ToObject<List<int>>( response );
			coj = new Dictionary<int, string>();
			cok = new Dictionary<int, string>();
			foreach( int accessoryIdx in accessoryIdxs ){
				coj[accessoryIdx] = "Y";
			}
		}
		/// <summary>
		/// Item on unitSeq in slot, found through the "unitSeq_slot" key; a unitSeq of 0 means no
		/// unit and returns null.
		/// </summary>
		public global::UserItem B( long unitSeq, int slot ){
			if( unitSeq == 0L ){
				return null;
			}
			if( equippedItemsBySlot.ContainsKey( unitSeq + "_" + slot ) ){
				return equippedItemsBySlot[unitSeq + "_" + slot];
			}
			return null;
		}
		/// <summary>
		/// Item by USER_ITEM_SEQ from the map IndexItems built; null when absent.
		/// </summary>
		public global::UserItem glu( long userItemSeq ){
			if( userItemsBySeq.ContainsKey( userItemSeq ) ){
				return userItemsBySeq[userItemSeq];
			}
			return null;
		}
		/// <summary>
		/// Passes the target, the list of source UNIT_SEQ values and the tuto flag (0 from B, 1
		/// from C with a UnitInfo list). The reply is not read; OnUpgrade only starts the
		/// refreshes.
		/// </summary>
		private void RequestUpgrade( long targetSeq, int tutorial, List<global::UnitInfo> sources ){
			QP request = new QP( "unit/upgrade" );
			request.B( "target_unit_seq", targetSeq );
			request.B( "src_unit_seq", sources.ConvertAll<long>( delegate( global::UnitInfo unit ){
				return unit.UNIT_SEQ;
			} ) );
			request.B( "tuto", tutorial );
			request.B( new YO.VO( OnUpgrade ), null );
		}
		/// <summary>
		/// Refreshes units through B(GZ.B) and calls B(MEB.VBB.C) on the equip-char manager, as
		/// many of the state-changing replies in this class do.
		/// </summary>
		private void OnUpgrade( string response ){
			B( TBB.GZ.B );
			global::MainDataManager.GetEquipCharManager().B( MEB.VBB.C );
		}
		/// <summary>
		/// Enchant: the reply is parsed into a VLB, the equip-char manager and unit refreshes are
		/// started, then onDone gets the parsed result. The error handler gives onDone a VLB with
		/// RESULT false and RESULT_CODE "NET_ERROR".
		/// </summary>
		public void B( long targetSeq, long sourceSeq, TBB.SZ onDone ){
			QP request = new QP( "unit/enchant_unit" );
			request.B( "target_unit_seq", targetSeq );
			request.B( "src_unit_seq", sourceSeq );
			request.B( new YO.VO( delegate( string response ){
				VLB result = gkh( response );
				global::MainDataManager.GetEquipCharManager().B( MEB.VBB.C );
				B( TBB.GZ.B );
				onDone( result );
			} ), delegate( string error ){
				VLB result = new VLB();
				result.RESULT = false;
				result.RESULT_CODE = "NET_ERROR";
				onDone( result );
			} );
		}
		/// <summary>
		/// The typed reply goes straight to onDone as a UnitInfo, with no local state change.
		/// </summary>
		public void B( long firstSeq, long secondSeq, System.Action<global::UnitInfo> onDone ){
			QP request = new QP( "unit/last_compound_unit" );
			request.B( "unit1_seq", firstSeq );
			request.B( "unit2_seq", secondSeq );
			request.C<global::UnitInfo>( onDone, null );
		}
		/// <summary>
		/// Compound: when RESULT is true, onDone is handed to the incremental unit fetch, so it
		/// receives that fetch's VLB (RESULT true) after the units are merged, not the compound
		/// reply; when false, onDone gets the compound reply.
		/// </summary>
		public void E( long targetSeq, long sourceSeq, System.Action<VLB> onDone ){
			QP request = new QP( "unit/compound" );
			request.B( "target_unit_seq", targetSeq );
			request.B( "src_unit_seq", sourceSeq );
			request.B( new YO.VO( delegate( string response ){
				VLB result = LitJson2.JsonMapper.ToObject<VLB>( response );
				if( result.RESULT ){
					B( onDone );
				}else{
					onDone( result );
				}
			} ), null );
		}
		/// <summary>
		/// Parses a unit; a positive UNIT_SEQ makes the battle manager refresh units, and the
		/// equip-char manager is called in every case.
		/// </summary>
		private global::UnitInfo OnCompound( long targetSeq, long sourceSeq, string response ){
			global::UnitInfo unitInfo = LitJson2.JsonMapper.ToObject<global::UnitInfo>( response );
			if( unitInfo.UNIT_SEQ > 0L ){
				global::MainDataManager.GetBattleManager().B( TBB.GZ.B );
			}
			global::MainDataManager.GetEquipCharManager().B( MEB.VBB.C );
			return unitInfo;
		}
		/// <summary>
		/// Same success pattern as the compound call: units are merged before onDone runs.
		/// </summary>
		public void B( long targetSeq, List<long> sourceSeqs, System.Action<VLB> onDone ){
			QP request = new QP( "unit/compound_rankup" );
			request.B( "target_unit_seq", targetSeq );
			request.B( "src_unit_list", sourceSeqs );
			request.B( new YO.VO( delegate( string response ){
				VLB result = LitJson2.JsonMapper.ToObject<VLB>( response );
				if( result.RESULT ){
					B( onDone );
				}else{
					onDone( result );
				}
			} ), null );
		}
		/// <summary>
		/// The reply is parsed into NMB through gkg.
		/// </summary>
		public void B( long unitSeq, long sourceSeq, TBB.TZ onDone ){
			QP request = new QP( "unit/enchant_info" );
			request.B( "unit_seq", unitSeq );
			request.B( "src_unit_seq", sourceSeq );
			request.B( new YO.VO( delegate( string response ){
				onDone( gkg( response ) );
			} ), null );
		}
		public NMB gkg( string response ){
			return LitJson2.JsonMapper.ToObject<NMB>( response );
		}
		private VLB gkh( string response ){
			return LitJson2.JsonMapper.ToObject<VLB>( response );
		}
		/// <summary>
		/// Passes src_unit_seq as one comma-joined string, so sequences 11 and 42 become "11,42",
		/// unlike the overloads that pass a List&lt;long&gt;.
		/// </summary>
		private void RequestUpgradeExp( long targetSeq, List<global::UnitInfo> sources, TBB.QZ onDone ){
			string[] sourceSeqs = new string[sources.Count];
			for( int i = 0; i < sources.Count; i++ ){
				sourceSeqs[i] = sources[i].UNIT_SEQ + string.Empty;
			}
			QP request = new QP( "unit/upgrade_exp" );
			request.B( "target_unit_seq", targetSeq );
			request.C( "src_unit_seq", string.Join( ",", sourceSeqs ) );
			request.B( new YO.VO( delegate( string response ){
				onDone( gkt( response ) );
			} ), null );
		}
		/// <summary>
		/// Takes the GOLD field of the reply as the cost handed to OZ callbacks.
		/// </summary>
		private int gki( string response ){
			UserInfo cost = LitJson2.JsonMapper.ToObject<UserInfo>( response );
			return cost.GOLD;
		}
		/// <summary>
		/// The _exp paths return a UnitInfo parsed by gkt. Their partners unit/buildup and
		/// unit/rankup take a typed VLB reply and call the equip-char manager before onDone,
		/// without refreshing units.
		/// </summary>
		public void B( long targetSeq, List<long> sourceSeqs, TBB.QZ onDone ){
			QP request = new QP( "unit/buildup_exp" );
			request.B( "target_unit_seq", targetSeq );
			request.B( "src_unit_seq", sourceSeqs );
			request.B( new YO.VO( delegate( string response ){
				onDone( gkt( response ) );
			} ), null );
		}
		public void C( long targetSeq, List<long> sourceSeqs, System.Action<VLB> onDone ){
			QP request = new QP( "unit/buildup" );
			request.B( "target_unit_seq", targetSeq );
			request.B( "src_unit_seq", sourceSeqs );
			request.B<VLB>( delegate( VLB result ){
				global::MainDataManager.GetEquipCharManager().B( MEB.VBB.C );
				onDone( result );
			}, null );
		}
		public void C( long targetSeq, List<long> sourceSeqs, TBB.QZ onDone ){
			QP request = new QP( "unit/rankup_exp" );
			request.B( "target_unit_seq", targetSeq );
			request.B( "src_unit_seq", sourceSeqs );
			request.B( new YO.VO( delegate( string response ){
				onDone( gkt( response ) );
			} ), null );
		}
		public void D( long targetSeq, List<long> sourceSeqs, System.Action<VLB> onDone ){
			QP request = new QP( "unit/rankup" );
			request.B( "target_unit_seq", targetSeq );
			request.B( "src_unit_seq", sourceSeqs );
			request.B<VLB>( delegate( VLB result ){
				global::MainDataManager.GetEquipCharManager().B( MEB.VBB.C );
				onDone( result );
			}, null );
		}
		/// <summary>
		/// Returns the parsed UnitInfo from unit/upgrade_exp through an Action instead of a QZ.
		/// </summary>
		public void B( long targetSeq, List<long> sourceSeqs, System.Action<global::UnitInfo> onDone ){
			QP request = new QP( "unit/upgrade_exp" );
			request.B( "target_unit_seq", targetSeq );
			request.B( "src_unit_seq", sourceSeqs );
			request.B( new YO.VO( delegate( string response ){
				onDone( gkt( response ) );
			} ), null );
		}
		/// <summary>
		/// Unlike RequestUpgrade, this upgrade refreshes no units; onDone gets the parsed reply
		/// after the equip-char manager call.
		/// </summary>
		public void E( long targetSeq, List<long> sourceSeqs, System.Action<VLB> onDone ){
			QP request = new QP( "unit/upgrade" );
			request.B( "target_unit_seq", targetSeq );
			request.B( "src_unit_seq", sourceSeqs );
			request.B( new YO.VO( delegate( string response ){
				global::MainDataManager.GetEquipCharManager().B( MEB.VBB.C );
				VLB result = LitJson2.JsonMapper.ToObject<VLB>( response );
				onDone( result );
			} ), null );
		}
		public void B( long unitSeq, int essenceIdx, int essenceCount, System.Action<EssenceResult> onDone ){
			QP request = new QP( "unit/levelup_material" );
			request.B( "unit_seq", unitSeq );
			request.B( "essence_idx", essenceIdx );
			request.B( "essence_cnt", essenceCount );
			request.C<EssenceResult>( onDone, null );
		}
		/// <summary>
		/// The typed reply is handed over as a string-to-int dictionary.
		/// </summary>
		public void B( System.Action<Dictionary<string, int>> onDone ){
			QP request = new QP( "unit/levelup_material_exp" );
			request.C<Dictionary<string, int>>( onDone, null );
		}
		public int glq(){
			return heroUnits.Count;
		}
		/// <summary>
		/// Monsters plus heroes minus one: 3 monsters and 10 heroes give 12.
		/// </summary>
		public int gmb(){
			return gmf() + glq() - 1;
		}
		public int gmf(){
			return monsterUnits.Count;
		}
		public int gmi(){
			return growUnits.Count;
		}
		public List<global::UnitInfo> gju(){
			return growUnits;
		}
		public void B( List<long> unitSeqs, System.Action<VLB> onDone ){
			QP request = new QP( "unit/set_infinite_units" );
			request.B( "unit_list", unitSeqs );
			request.B( new YO.VO( delegate( string response ){
				VLB result = LitJson2.JsonMapper.ToObject<VLB>( response );
				onDone( result );
			} ), null );
		}
		public void B( string skillType, long unitSeq, System.Action<EssenceResult> onDone ){
			QP request = new QP( "unit/skill_level_up" );
			request.B( "unit_seq", unitSeq );
			request.C( "type", skillType );
			request.B( new YO.VO( delegate( string response ){
				EssenceResult result = LitJson2.JsonMapper.ToObject<EssenceResult>( response );
				onDone( result );
			} ), null );
		}
		/// <summary>
		/// Passes all six skill levels as they stand on the given unit object.
		/// </summary>
		public void B( global::UnitInfo unit, System.Action<EssenceResult> onDone ){
			QP request = new QP( "unit/update_skill_point" );
			request.B( "unit_seq", unit.UNIT_SEQ );
			request.B( "talent_lv", unit.TALENT_LV );
			request.B( "active_lv", unit.ACTIVE_SKILL_LV );
			request.B( "passive1_lv", unit.PASSIVE_SKILL_1_LV );
			request.B( "passive2_lv", unit.PASSIVE_SKILL_2_LV );
			request.B( "passive3_lv", unit.PASSIVE_SKILL_3_LV );
			request.B( "passive4_lv", unit.PASSIVE_SKILL_4_LV );
			request.B( new YO.VO( delegate( string response ){
				EssenceResult result = LitJson2.JsonMapper.ToObject<EssenceResult>( response );
				onDone( result );
			} ), null );
		}
		public void B( long unitSeq, System.Action<VLB> onDone ){
			QP request = new QP( "unit/reset_skill_level" );
			request.B( "unit_seq", unitSeq );
			request.C<VLB>( onDone, null );
		}
		public void B( string skillType, long unitSeq, System.Action<VLB> onDone ){
			QP request = new QP( "unit/reset_skill_point" );
			request.B( "unit_seq", unitSeq );
			request.C( "type", skillType );
			request.C<VLB>( onDone, null );
		}
		/// <summary>
		/// Cost query whose reply is reduced to GOLD by gki.
		/// </summary>
		private void RequestCompoundCost( long targetSeq, long sourceSeq, TBB.OZ onDone ){
			QP request = new QP( "unit/compound_cost" );
			request.B( "target_unit_seq", targetSeq );
			request.B( "src_unit_seq", sourceSeq );
			request.B( new YO.VO( delegate( string response ){
				onDone( gki( response ) );
			} ), null );
		}
		/// <summary>
		/// Item upgrade with UserItem sources; the reply is not read, and OnItemUpgrade refreshes
		/// items.
		/// </summary>
		private void RequestItemUpgrade( long targetItemSeq, List<global::UserItem> sources ){
			QP request = new QP( "item/upgrade" );
			request.B( "target_user_item_seq", targetItemSeq );
			request.B( "src_user_item_seq", sources.ConvertAll<long>( delegate( global::UserItem userItem ){
				return userItem.USER_ITEM_SEQ;
			} ) );
			request.B( new YO.VO( OnItemUpgrade ), null );
		}
		private void OnItemUpgrade( string response ){
			B( TBB.GZ.E );
			global::MainDataManager.GetEquipCharManager().B( MEB.VBB.C );
		}
		/// <summary>
		/// Same path with raw sequences; OnItemUpgradeDone refreshes items after the equip-char
		/// manager call.
		/// </summary>
		public void B( long targetItemSeq, List<long> sourceItemSeqs ){
			QP request = new QP( "item/upgrade" );
			request.B( "target_user_item_seq", targetItemSeq );
			request.B( "src_user_item_seq", sourceItemSeqs );
			request.B( new YO.VO( OnItemUpgradeDone ), null );
		}
		private void RequestItemUpgradeExp( long targetItemSeq, List<global::UserItem> sources, TBB.NZ onDone ){
			QP request = new QP( "item/upgrade_exp" );
			request.B( "target_user_item_seq", targetItemSeq );
			request.B( "src_user_item_seq", sources.ConvertAll<long>( delegate( global::UserItem userItem ){
				return userItem.USER_ITEM_SEQ;
			} ) );
			request.B( new YO.VO( delegate( string response ){
				onDone( gkj( response ) );
			} ), null );
		}
		private global::UserItem gkj( string response ){
			return LitJson2.JsonMapper.ToObject<global::UserItem>( response );
		}
		public void B( long targetItemSeq, List<long> sourceItemSeqs, System.Action<global::UserItem> onDone ){
			QP request = new QP( "item/upgrade_exp" );
			request.B( "target_user_item_seq", targetItemSeq );
			request.B( "src_user_item_seq", sourceItemSeqs );
			request.C<global::UserItem>( onDone, null );
		}
		public void B( long userItemSeq, System.Action<global::UserItem> onDone ){
			QP request = new QP( "item/upgrade_exp_by_gold" );
			request.B( "user_item_seq", userItemSeq );
			request.C<global::UserItem>( onDone, null );
		}
		public void C( long userItemSeq, System.Action<VLB> onDone ){
			QP request = new QP( "item/upgrade_by_gold" );
			request.B( "user_item_seq", userItemSeq );
			request.C<VLB>( onDone, null );
		}
		public void B( long targetAccessorySeq, List<long> sourceAccessorySeqs, System.Action<UserAccessory> onDone ){
			QP request = new QP( "accessory/upgrade_exp" );
			request.B( "target_user_acc_seq", targetAccessorySeq );
			request.B( "src_user_acc_seq", sourceAccessorySeqs );
			request.C<UserAccessory>( onDone, null );
		}
		public void C( long targetAccessorySeq, List<long> sourceAccessorySeqs ){
			QP request = new QP( "accessory/upgrade" );
			request.B( "target_user_acc_seq", targetAccessorySeq );
			request.B( "src_user_acc_seq", sourceAccessorySeqs );
			request.B( new YO.VO( OnAccessoryUpgradeDone ), null );
		}
		public void B( long accessorySeq, System.Action<UserAccessory> onDone ){
			QP request = new QP( "accessory/upgrade_exp_by_gold" );
			request.B( "user_acc_seq", accessorySeq );
			request.C<UserAccessory>( onDone, null );
		}
		public void D( long accessorySeq, System.Action<VLB> onDone ){
			QP request = new QP( "accessory/upgrade_by_gold" );
			request.B( "user_acc_seq", accessorySeq );
			request.C<VLB>( onDone, null );
		}
		/// <summary>
		/// Counts units whose INFINITE_STATUS is "DEAD".
		/// </summary>
		public int gmk(){
			int count = 0;
			foreach( global::UnitInfo unit in units ){
				if( unit.INFINITE_STATUS == "DEAD" ){
					count++;
				}
			}
			return count;
		}
		public Dictionary<int, string> glj(){
			return coh;
		}
		public Dictionary<int, string> glr(){
			return coi;
		}
		public Dictionary<int, string> gmc(){
			return coj;
		}
		public Dictionary<int, string> gmg(){
			return cok;
		}
		private global::UnitInfo gkt( string response ){
			return LitJson2.JsonMapper.ToObject<global::UnitInfo>( response );
		}
		/// <summary>
		/// Typed UnitInfo reply given straight to onDone, with no change to the local roster.
		/// </summary>
		public void B( long unitSeq, System.Action<global::UnitInfo> onDone ){
			QP request = new QP( "unit/info" );
			request.B( "unit_seq", unitSeq );
			request.B<global::UnitInfo>( onDone, 5, null );
		}
		/// <summary>
		/// Runs without a request: for each index it takes the hero from the stage manager's ghw,
		/// adds the four stat bonuses of its start job from the char manager's gey, and calls
		/// onDone once with all heroes in input order.
		/// </summary>
		public void B( List<int> heroIdxs, TBB.KZ onDone ){
			List<KNB> heroes = new List<KNB>();
			foreach( int heroIdx in heroIdxs ){
				KNB hero = global::MainDataManager.GetStageManager().ghw( heroIdx );
				SNB job = global::MainDataManager.GetCharManager().gey( hero.START_JOB_IDX );
				hero.STAMINA += job.JOB_STAMINA;
				hero.STRENGTH += job.JOB_STRENGTH;
				hero.INTELLIGENCE += job.JOB_INTELLIGENCE;
				hero.AGILITY += job.JOB_AGILITY;
				heroes.Add( hero );
			}
			onDone( heroes );
		}
		/// <summary>
		/// Joins indices with commas, so [3, 8, 15] becomes "3,8,15"; an empty list gives an empty
		/// string.
		/// </summary>
		public void B( List<int> itemIdxs, TBB.LZ onDone ){
			string ids = string.Empty;
			string separator = string.Empty;
			foreach( int itemIdx in itemIdxs ){
				ids = ids + separator + itemIdx;
				separator = ",";
			}
			RequestItemInfos( ids, onDone );
		}
		private void RequestItemInfos( string itemIdxs, TBB.LZ onDone ){
			QP request = new QP( "item/infos" );
			request.C( "item_idx", itemIdxs );
			request.B( new YO.VO( delegate( string response ){
				onDone( gkk( response ) );
			} ), null );
		}
		private List<global::Item> gkk( string response ){
			return LitJson2.JsonMapper.ToObject<List<global::Item>>( response );
		}
		/// <summary>
		/// Reloads coe and resets cof, then calls onDone.
		/// </summary>
		public void C( System.Action onDone ){
			QP request = new QP( "unit/all_my_heroes" );
			request.B( new YO.VO( delegate( string response ){
				if( gkf( response ) ){
					onDone();
				}
			} ), null );
		}
		public void B( TBB.RZ onDone ){
			QP request = new QP( "unit/all_my_max_heroes" );
			request.B( new YO.VO( delegate( string response ){
				onDone( gkl( response ) );
			} ), null );
		}
		private List<int> gkl( string response ){
			return LitJson2.JsonMapper.ToObject<List<int>>( response );
		}
		public void B( int itemIdx, TBB.MZ onDone ){
			QP request = new QP( "item/info" );
			request.B( "item_idx", itemIdx );
			request.B( new YO.VO( delegate( string response ){
				onDone( gkm( response ) );
			} ), null );
		}
		private global::Item gkm( string response ){
			return LitJson2.JsonMapper.ToObject<global::Item>( response );
		}
		/// <summary>
		/// OnAddUnit refreshes units only when the parsed RESULT is true.
		/// </summary>
		private void RequestAddUnit( int stage, int theme ){
			QP request = new QP( "unit/add" );
			request.B( "stage", stage );
			request.B( "theme", theme );
			request.B( new YO.VO( OnAddUnit ), null );
		}
		private void OnAddUnit( string response ){
			VLB result = LitJson2.JsonMapper.ToObject<VLB>( response );
			if( result.RESULT ){
				B( TBB.GZ.B );
			}
		}
		/// <summary>
		/// Needs unique UNIT_SEQ values in units: Dictionary.Add throws ArgumentException on a
		/// repeat. The merges keep units unique because they rebuild it from a dictionary's values.
		/// </summary>
		private Dictionary<long, global::UnitInfo> BuildUnitMap(){
			Dictionary<long, global::UnitInfo> map = new Dictionary<long, global::UnitInfo>();
			foreach( global::UnitInfo unit in units ){
				map.Add( unit.UNIT_SEQ, unit );
			}
			return map;
		}
		private Dictionary<long, global::UserItem> BuildItemMap(){
			Dictionary<long, global::UserItem> map = new Dictionary<long, global::UserItem>();
			foreach( global::UserItem userItem in userItems ){
				map.Add( userItem.USER_ITEM_SEQ, userItem );
			}
			return map;
		}
		/// <summary>
		/// Same uniqueness rule for USER_ACCESSORY_SEQ.
		/// </summary>
		private Dictionary<long, UserAccessory> BuildAccessoryMap(){
			Dictionary<long, UserAccessory> map = new Dictionary<long, UserAccessory>();
			foreach( UserAccessory accessory in userAccessories ){
				map.Add( accessory.USER_ACCESSORY_SEQ, accessory );
			}
			return map;
		}
		public List<global::UnitInfo> gkp(){
			return heroUnits;
		}
		/// <summary>
		/// Heroes first, then monsters, of the given jobType; grow units are left out.
		/// </summary>
		public List<global::UnitInfo> gkz( int jobType ){
			List<global::UnitInfo> list = new List<global::UnitInfo>();
			foreach( global::UnitInfo unit in heroUnits ){
				if( unit.JOB_TYPE == jobType ){
					list.Add( unit );
				}
			}
			foreach( global::UnitInfo unit in monsterUnits ){
				if( unit.JOB_TYPE == jobType ){
					list.Add( unit );
				}
			}
			return list;
		}
		/// <summary>
		/// The floor in effect is the larger of minRank and otherMinRank, so 3 and 5 keep ranks 5
		/// and up, from heroes and monsters only.
		/// </summary>
		public List<global::UnitInfo> C( int jobType, int minRank, int otherMinRank ){
			List<global::UnitInfo> list = new List<global::UnitInfo>();
			foreach( global::UnitInfo unit in heroUnits ){
				if( unit.JOB_TYPE == jobType ){
					if( unit.RANK >= minRank && unit.RANK >= otherMinRank ){
						list.Add( unit );
					}
				}
			}
			foreach( global::UnitInfo unit in monsterUnits ){
				if( unit.JOB_TYPE == jobType && unit.RANK >= minRank && unit.RANK >= otherMinRank ){
					list.Add( unit );
				}
			}
			return list;
		}
		/// <summary>
		/// Heroes then monsters with RANK at least minRank and HERO.RARE above 0.
		/// </summary>
		public List<global::UnitInfo> glo( int minRank ){
			List<global::UnitInfo> list = new List<global::UnitInfo>();
			foreach( global::UnitInfo unit in heroUnits ){
				if( unit.RANK >= minRank ){
					if( unit.HERO.RARE > 0 ){
						list.Add( unit );
					}
				}
			}
			foreach( global::UnitInfo unit in monsterUnits ){
				if( unit.RANK >= minRank ){
					if( unit.HERO.RARE > 0 ){
						list.Add( unit );
					}
				}
			}
			return list;
		}
		public List<global::UnitInfo> glf(){
			return monsterUnits;
		}
		/// <summary>
		/// Every unit whose HERO_TYPE is not "HERO", including monsters, grow units and any other
		/// type.
		/// </summary>
		public List<global::UnitInfo> glk(){
			List<global::UnitInfo> list = new List<global::UnitInfo>();
			foreach( global::UnitInfo unit in units ){
				if( unit.HERO_TYPE != "HERO" ){
					list.Add( unit );
				}
			}
			return list;
		}
		public List<global::UnitInfo> gls(){
			return units;
		}
		// 공격 팀에서 그 유닛의 자리 (없으면 null)
		public TeamMemberInfo getAttackTeamMember( long unitSeq ){
			if( attackTeam != null ){
				foreach( TeamMemberInfo member in attackTeam ){
					if( member.UNIT_SEQ == unitSeq ){
						return member;
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Team units in attackTeam row order, each stamped with its row's POSITION; rows whose
		/// unit is missing are skipped. attackTeam must already be loaded.
		/// </summary>
		public List<global::UnitInfo> gmd(){
			List<global::UnitInfo> list = new List<global::UnitInfo>();
			Dictionary<long, global::UnitInfo> unitMap = BuildUnitMap();
			foreach( TeamMemberInfo member in attackTeam ){
				if( unitMap.ContainsKey( member.UNIT_SEQ ) ){
					global::UnitInfo unitInfo = unitMap[member.UNIT_SEQ];
					unitInfo.POSITION = member.POSITION;
					list.Add( unitInfo );
				}
			}
			return list;
		}
		/// <summary>
		/// Upgrade with tuto 0; C with the same arguments passes 1.
		/// </summary>
		public void B( long targetSeq, List<global::UnitInfo> sources ){
			RequestUpgrade( targetSeq, 0, sources );
		}
		public void C( long targetSeq, List<global::UnitInfo> sources ){
			RequestUpgrade( targetSeq, 1, sources );
		}
		public void C( long targetSeq, List<global::UnitInfo> sources, TBB.QZ onDone ){
			RequestUpgradeExp( targetSeq, sources, onDone );
		}
		public void C( long targetItemSeq, List<global::UserItem> sources ){
			RequestItemUpgrade( targetItemSeq, sources );
		}
		public void B( global::UserItem target, List<global::UserItem> sources, TBB.NZ onDone ){
			RequestItemUpgradeExp( target.USER_ITEM_SEQ, sources, onDone );
		}
		public void C( long targetSeq, long sourceSeq, TBB.OZ onDone ){
			RequestCompoundCost( targetSeq, sourceSeq, onDone );
		}
		/// <summary>
		/// Tries the map first, then falls back to a linear scan of units for a unit the map does
		/// not hold.
		/// </summary>
		public global::UnitInfo glv( long unitSeq ){
			if( unitsBySeq.ContainsKey( unitSeq ) ){
				return unitsBySeq[unitSeq];
			}
			foreach( global::UnitInfo unit in units ){
				if( unit.UNIT_SEQ == unitSeq ){
					return unit;
				}
			}
			return null;
		}
		/// <summary>
		/// First unit with heroIdx, in list order; null if there is none.
		/// </summary>
		public global::UnitInfo gla( int heroIdx ){
			foreach( global::UnitInfo unit in units ){
				if( unit.HERO_IDX == heroIdx ){
					return unit;
				}
			}
			return null;
		}
		public int H( int heroIdx ){
			int count = 0;
			foreach( global::UnitInfo unit in units ){
				if( unit.HERO_IDX == heroIdx ){
					count++;
				}
			}
			return count;
		}
		/// <summary>
		/// Units of the same RANK, other than target itself, that are not of type "GROW".
		/// </summary>
		public List<global::UnitInfo> gkv( global::UnitInfo target ){
			List<global::UnitInfo> list = new List<global::UnitInfo>();
			foreach( global::UnitInfo unit in units ){
				if( unit.RANK == target.RANK ){
					if( unit.UNIT_SEQ != target.UNIT_SEQ ){
						if( unit.HERO_TYPE != "GROW" ){
							list.Add( unit );
						}
					}
				}
			}
			return list;
		}
		/// <summary>
		/// Rebuilds partyUnits from the current team and appends sidekick at POSITION 5; that
		/// POSITION is set on the object passed in.
		/// </summary>
		public void C( global::UnitInfo sidekick ){
			partyUnits = gmd();
			if( sidekick != null ){
				sidekick.POSITION = 5;
				partyUnits.Add( sidekick );
			}
		}
		public List<global::UnitInfo> gmh(){
			return partyUnits;
		}
		public void N( int stage, int theme ){
			RequestAddUnit( stage, theme );
		}
		/// <summary>
		/// The error handler is empty, so onDone is not called when the request fails.
		/// </summary>
		public void B( TBB.PZ onDone ){
			QP request = new QP( "unit/friend_unit_list" );
			request.B( new YO.VO( delegate( string response ){
				onDone( gke( response ) );
			} ), delegate( string error ){
			} );
		}
		public void B( System.Action<LegendInfo> onDone ){
			QP request = new QP( "unit/legend_friend" );
			request.C<LegendInfo>( onDone, null );
		}
		public void B( List<global::UnitInfo> sidekicks ){
			sidekickUnits = sidekicks;
		}
		public List<global::UnitInfo> gmj(){
			return sidekickUnits;
		}
		/// <summary>
		/// Uses the cached sidekickUnits when it holds five or more; otherwise it fetches, caches
		/// and returns the list. After D removes one from a cache of five, the next call fetches
		/// again. A failed request calls nothing.
		/// </summary>
		public void C( TBB.PZ onDone ){
			if( sidekickUnits != null ){
				if( sidekickUnits.Count >= 5 ){
					onDone( sidekickUnits );
					return;
				}
			}
			QP request = new QP( "unit/sidekick_unit_list" );
			request.B( new YO.VO( delegate( string response ){
				sidekickUnits = gke( response );
				onDone( sidekickUnits );
			} ), delegate( string error ){
			} );
		}
		public void D( global::UnitInfo sidekick ){
			if( sidekickUnits == null ){
				return;
			}
			sidekickUnits.Remove( sidekick );
		}
		public void glp( global::UserItem userItem ){
			firstSelectedItem = userItem;
		}
		public global::UserItem gjy(){
			return firstSelectedItem;
		}
		public void B( long userItemSeq, long unitSeq, int slot, TBB.IZ onDone ){
			C( userItemSeq, unitSeq, slot, onDone );
		}
		/// <summary>
		/// Equips the item on the unit in slot. The reply is not parsed; OnItemEquip refreshes
		/// items and then onDone runs, if one was given.
		/// </summary>
		public void C( long userItemSeq, long unitSeq, int slot, TBB.IZ onDone ){
			QP request = new QP( "item/add_unit" );
			request.B( "user_item_seq", userItemSeq );
			request.B( "unit_seq", unitSeq );
			request.B( "equip_slot", slot );
			request.B( new YO.VO( delegate( string response ){
				OnItemEquip( response );
				if( onDone != null ){
					onDone();
				}
			} ), null );
		}
		/// <summary>
		/// Parses the reply; on success onDone goes through the incremental item fetch, so it runs
		/// after the items are merged.
		/// </summary>
		public void B( long userItemSeq, long unitSeq, int slot, System.Action<VLB> onDone ){
			QP request = new QP( "item/add_unit" );
			request.B( "user_item_seq", userItemSeq );
			request.B( "unit_seq", unitSeq );
			request.B( "equip_slot", slot );
			request.B( new YO.VO( delegate( string response ){
				VLB result = LitJson2.JsonMapper.ToObject<VLB>( response );
				if( result.RESULT ){
					C( onDone );
				}else{
					onDone( result );
				}
			} ), null );
		}
		/// <summary>
		/// Accessory form: on success onDone runs after the incremental accessory fetch.
		/// </summary>
		public void C( long accessorySeq, long unitSeq, int slot, System.Action<VLB> onDone ){
			QP request = new QP( "accessory/add_unit" );
			request.B( "user_accessory_seq", accessorySeq );
			request.B( "unit_seq", unitSeq );
			request.B( "equip_slot", slot );
			request.B( new YO.VO( delegate( string response ){
				VLB result = LitJson2.JsonMapper.ToObject<VLB>( response );
				if( result.RESULT ){
					D( onDone );
				}else{
					onDone( result );
				}
			} ), null );
		}
		public void C( long unitSeq, System.Action<global::UnitInfo> onDone ){
			QP request = new QP( "unit/rankup_by_hero" );
			request.B( "unit_seq", unitSeq );
			request.C<global::UnitInfo>( onDone, null );
		}
		private void AfterItemEquip( string response ){
		}
		public void D( long accessorySeq, long unitSeq, int slot, TBB.IZ onDone ){
			E( accessorySeq, unitSeq, slot, onDone );
		}
		/// <summary>
		/// Accessory equip with an optional IZ callback; OnAccessoryEquip refreshes accessories
		/// first.
		/// </summary>
		public void E( long accessorySeq, long unitSeq, int slot, TBB.IZ onDone ){
			QP request = new QP( "accessory/add_unit" );
			request.B( "user_accessory_seq", accessorySeq );
			request.B( "unit_seq", unitSeq );
			request.B( "equip_slot", slot );
			request.B( new YO.VO( delegate( string response ){
				OnAccessoryEquip( response );
				if( onDone != null ){
					onDone();
				}
			} ), null );
		}
		private void AfterAccessoryEquip( string response ){
		}
		/// <summary>
		/// Removes the unit from the attack team, using the team type "ATT".
		/// </summary>
		public void E( long unitSeq, System.Action<VLB> onDone ){
			RequestRemoveTeam( unitSeq, "ATT", onDone );
		}
		/// <summary>
		/// The team refresh is started before the reply is parsed and handed to onDone.
		/// </summary>
		private void RequestRemoveTeam( long unitSeq, string teamType, System.Action<VLB> onDone ){
			QP request = new QP( "unit/remove_team" );
			request.B( "unit_seq", unitSeq );
			request.C( "team_type", teamType );
			request.B( new YO.VO( delegate( string response ){
				RefreshAttackTeam();
				VLB result = LitJson2.JsonMapper.ToObject<VLB>( response );
				onDone( result );
			} ), null );
		}
		/// <summary>
		/// A null argument is replaced by a new UnitInfo, whose default UNIT_SEQ and POSITION are
		/// then passed in the swap request.
		/// </summary>
		public void O( global::UnitInfo first, global::UnitInfo second ){
			if( first == null ){
				first = new global::UnitInfo();
			}
			if( second == null ){
				second = new global::UnitInfo();
			}
			RequestSwapPosition( first.UNIT_SEQ, first.POSITION, second.UNIT_SEQ, second.POSITION );
		}
		/// <summary>
		/// OnSwapPosition reloads the whole team instead of swapping locally.
		/// </summary>
		private void RequestSwapPosition( long firstSeq, int firstPosition, long secondSeq, int secondPosition ){
			QP request = new QP( "unit/change/attack_position" );
			request.B( "unit1", firstSeq );
			request.B( "pos1", firstPosition );
			request.B( "unit2", secondSeq );
			request.B( "pos2", secondPosition );
			request.B( new YO.VO( OnSwapPosition ), null );
		}
		private void OnSwapPosition( string response ){
			RefreshAttackTeam();
		}
		public int I( int itemIdx ){
			int count = 0;
			foreach( global::UserItem userItem in userItems ){
				if( userItem.ITEM_IDX == itemIdx ){
					count++;
				}
			}
			return count;
		}
		/// <summary>
		/// Total count of accessories and items together.
		/// </summary>
		public int M(){
			return userAccessories.Count + userItems.Count;
		}
		public void B( long unitSeq, System.Action<SMB> onDone ){
			QP request = new QP( "unit/sell_cost" );
			request.B( "unit_seq", unitSeq );
			request.B( new YO.VO( delegate( string response ){
				onDone( gkn( response ) );
			} ), null );
		}
		public SMB gkn( string response ){
			return LitJson2.JsonMapper.ToObject<SMB>( response );
		}
		/// <summary>
		/// On success onDone goes through the incremental unit fetch; the equip-char manager call
		/// runs after that branch in both cases.
		/// </summary>
		public void G( long unitSeq, System.Action<VLB> onDone ){
			QP request = new QP( "unit/sell_unit" );
			request.B( "unit_seq", unitSeq );
			request.B( new YO.VO( delegate( string response ){
				VLB result = LitJson2.JsonMapper.ToObject<VLB>( response );
				if( result.RESULT ){
					B( onDone );
				}else{
					onDone( result );
				}
				global::MainDataManager.GetEquipCharManager().B( MEB.VBB.C );
			} ), null );
		}
		/// <summary>
		/// On success onDone runs after the incremental item fetch; on failure it gets the clear
		/// reply.
		/// </summary>
		public void H( long userItemSeq, System.Action<VLB> onDone ){
			QP request = new QP( "item/clear_unit_item" );
			request.B( "user_item_seq", userItemSeq );
			request.C<VLB>( delegate( VLB result ){
				if( result.RESULT ){
					C( onDone );
				}else{
					onDone( result );
				}
			}, null );
		}
		/// <summary>
		/// Passes the accessory sequence as a string; on success onDone runs after the incremental
		/// accessory fetch.
		/// </summary>
		public void I( long accessorySeq, System.Action<VLB> onDone ){
			QP request = new QP( "accessory/clear_unit_accessory" );
			request.C( "user_accessory_seq", accessorySeq.ToString() );
			request.C<VLB>( delegate( VLB result ){
				if( result.RESULT ){
					D( onDone );
				}else{
					onDone( result );
				}
			}, null );
		}
		public void C( long userItemSeq, System.Action<SMB> onDone ){
			QP request = new QP( "item/sell_cost" );
			request.B( "user_item_seq", userItemSeq );
			request.B( new YO.VO( delegate( string response ){
				onDone( gku( response ) );
			} ), null );
		}
		public void B( int essenceIdx, System.Action<SMB> onDone ){
			QP request = new QP( "item/sell_essence_cost" );
			request.B( "essence_idx", essenceIdx );
			request.B( new YO.VO( delegate( string response ){
				onDone( gku( response ) );
			} ), null );
		}
		public void D( long accessorySeq, System.Action<SMB> onDone ){
			QP request = new QP( "accessory/sell_cost" );
			request.B( "user_accessory_seq", accessorySeq );
			request.B( new YO.VO( delegate( string response ){
				onDone( gku( response ) );
			} ), null );
		}
		public SMB gku( string response ){
			return LitJson2.JsonMapper.ToObject<SMB>( response );
		}
		/// <summary>
		/// The item refresh is started before onDone, and onDone receives the sell reply.
		/// </summary>
		public void J( long userItemSeq, System.Action<VLB> onDone ){
			QP request = new QP( "item/sell_item" );
			request.B( "user_item_seq", userItemSeq );
			request.B( new YO.VO( delegate( string response ){
				global::MainDataManager.GetEquipCharManager().B( MEB.VBB.C );
				RefreshItems();
				VLB result = LitJson2.JsonMapper.ToObject<VLB>( response );
				onDone( result );
			} ), null );
		}
		/// <summary>
		/// Sells an item without a callback; R handles the reply.
		/// </summary>
		public void Q( long userItemSeq, long unused ){
			QP request = new QP( "item/sell_item" );
			request.B( "user_item_seq", userItemSeq );
			request.B( new YO.VO( R ), null );
		}
		public void R( string response ){
			global::MainDataManager.GetEquipCharManager().B( MEB.VBB.C );
			RefreshItems();
		}
		/// <summary>
		/// Same pattern as the item sale, refreshing accessories.
		/// </summary>
		public void K( long accessorySeq, System.Action<VLB> onDone ){
			QP request = new QP( "accessory/sell_accessory" );
			request.B( "user_accessory_seq", accessorySeq );
			request.B( new YO.VO( delegate( string response ){
				global::MainDataManager.GetEquipCharManager().B( MEB.VBB.C );
				RefreshAccessories();
				VLB result = LitJson2.JsonMapper.ToObject<VLB>( response );
				onDone( result );
			} ), null );
		}
		/// <summary>
		/// The reply is not parsed; onDone is handed to the equip-char manager's G.
		/// </summary>
		public void G( int essenceIdx, int essenceCount, System.Action<VLB> onDone ){
			QP request = new QP( "item/sell_essence" );
			request.B( "essence_idx", essenceIdx );
			request.B( "essence_cnt", essenceCount );
			request.B( new YO.VO( delegate( string response ){
				global::MainDataManager.GetEquipCharManager().B( MEB.VBB.C );
				global::MainDataManager.GetEquipCharManager().G( onDone );
			} ), null );
		}
		public void C( global::UserItem userItem ){
			secondSelectedItem = userItem;
		}
		public global::UserItem gkq(){
			return secondSelectedItem;
		}
		public void glz( UserAccessory accessory ){
			selectedAccessory = accessory;
		}
		public UserAccessory gjz(){
			return selectedAccessory;
		}
		public void glb( int value ){
			storedIntA = value;
		}
		public int N(){
			return storedIntA;
		}
		public void glw( long value ){
			storedSeqA = value;
		}
		public long gka(){
			return storedSeqA;
		}
		public void S( string value ){
			storedText = value;
		}
		public string gkb(){
			return storedText;
		}
		public void gma( long value ){
			storedSeqB = value;
		}
		public long gkr(){
			return storedSeqB;
		}
		public void D( long value ){
			storedSeqC = value;
		}
		public long glg(){
			return storedSeqC;
		}
		/// <summary>
		/// True if any team unit reports ADDABLE_SKILL_PT; once one does, the units after it are
		/// not asked.
		/// </summary>
		public bool gkc(){
			bool addable = false;
			List<global::UnitInfo> team = gmd();
			foreach( global::UnitInfo unit in team ){
				if( !addable ){
					addable = unit.ADDABLE_SKILL_PT();
				}
			}
			return addable;
		}
		public void E( long value ){
			storedSeqD = value;
		}
		public long gll(){
			return storedSeqD;
		}
		public void gln( int value ){
			storedIntB = value;
		}
		public int O(){
			return storedIntB;
		}
		public void E( global::UnitInfo unit ){
			storedUnit = unit;
		}
		public global::UnitInfo glm(){
			return storedUnit;
		}
		public void M( long unitSeq, System.Action<VLB> onDone ){
			QP request = new QP( "item/make_hero_item" );
			request.C( "unit_seq", unitSeq.ToString() );
			request.C<VLB>( onDone, null );
		}
		/// <summary>
		/// With useExcept false, the except fields are passed as empty and 0 instead of the stored
		/// ones. On success it records the recipe's type and the result sequence; for "ITEM" or
		/// "ACCESSORY" it chains the equip-char manager's G, then the matching incremental fetch,
		/// then hands "ITEM_" or "ACC_" plus the sequence to the battle manager's S (LONG_VALUE 77
		/// gives "ITEM_77"), fires HZ.O and calls onDone with the recipe reply.
		/// </summary>
		public void B( int recipeIdx, bool useExcept, System.Action<VLB> onDone ){
			QP request = new QP( "recipe/do_recipe" );
			request.B( "recipe_idx", recipeIdx );
			if( useExcept ){
				request.C( "except_type", exceptType );
				request.B( "except_idx", exceptIdx );
				request.B( "except_equip_seq", exceptEquipSeq );
			}else{
				request.C( "except_type", string.Empty );
				request.B( "except_idx", 0 );
				request.B( "except_equip_seq", 0 );
			}
			request.C<VLB>( delegate( VLB result ){
				if( result.RESULT ){
					RecipeInfo recipe = global::MainDataManager.GetStageManager().ghj( recipeIdx );
					recipeResultType = recipe.RECIPE_TYPE;
					recipeResultSeq = result.LONG_VALUE;
					global::MainDataManager.GetEquipCharManager().B( MEB.VBB.C );
					if( recipe.RECIPE_TYPE == "ITEM" ){
						global::MainDataManager.GetEquipCharManager().G( delegate( VLB userResult ){
							C( delegate( VLB listResult ){
								global::MainDataManager.GetBattleManager().S( "ITEM_" + recipeResultSeq );
								Notify( TBB.HZ.O );
								onDone( result );
							} );
						} );
					}
					// A successful recipe of any other type takes neither branch, so onDone is not
					// called for it.
					if( recipe.RECIPE_TYPE == "ACCESSORY" ){
						global::MainDataManager.GetEquipCharManager().G( delegate( VLB userResult ){
							D( delegate( VLB listResult ){
								global::MainDataManager.GetBattleManager().S( "ACC_" + recipeResultSeq );
								Notify( TBB.HZ.O );
								onDone( result );
							} );
						} );
					}
				}else{
					onDone( result );
				}
			}, null );
		}
		public string gks(){
			return recipeResultType;
		}
		public long glt(){
			return recipeResultSeq;
		}
		public void S(){
			recipeResultSeq = 0L;
			recipeResultType = string.Empty;
		}
		public void B( string type, int idx, long equipSeq ){
			exceptType = type;
			exceptIdx = idx;
			exceptEquipSeq = equipSeq;
		}
		public string glh(){
			return exceptType;
		}
		public long gme(){
			return exceptEquipSeq;
		}
		public void B( RecipeInfo recipe ){
			selectedRecipe = recipe;
		}
		public RecipeInfo gkd(){
			return selectedRecipe;
		}
		/// <summary>
		/// Full replacement of trainings, followed by both indexes.
		/// </summary>
		private void OnTrainingList( string response ){
			trainings = LitJson2.JsonMapper.ToObject<List<UserTraining>>( response );
			IndexTrainings();
		}
		/// <summary>
		/// trainingsBySlot and trainingsByUnit are rebuilt together from trainings, so they always
		/// describe the same rows.
		/// </summary>
		private void IndexTrainings(){
			trainingsByUnit = new Dictionary<long, UserTraining>();
			trainingsBySlot = new Dictionary<int, UserTraining>();
			foreach( UserTraining training in trainings ){
				trainingsBySlot[training.TRAINING_SLOT] = training;
				trainingsByUnit[training.UNIT_SEQ] = training;
			}
		}
		/// <summary>
		/// Stores the returned row under its slot, rebuilds the list and both indexes, then runs
		/// the incremental unit fetch and calls onDone with the training row once that fetch is
		/// done.
		/// </summary>
		public void B( int slot, long unitSeq, System.Action<UserTraining> onDone ){
			QP request = new QP( "unit/start_training" );
			request.B( "training_slot", slot );
			request.B( "unit_seq", unitSeq );
			request.C<UserTraining>( delegate( UserTraining training ){
				trainingsBySlot[training.TRAINING_SLOT] = training;
				trainings = new List<UserTraining>( trainingsBySlot.Values );
				IndexTrainings();
				B( delegate( VLB result ){
					onDone( training );
				} );
			}, null );
		}
		/// <summary>
		/// Same flow as starting training: the slot's row is replaced and units are merged before
		/// onDone.
		/// </summary>
		public void B( int slot, System.Action<UserTraining> onDone ){
			QP request = new QP( "unit/end_training" );
			request.B( "training_slot", slot );
			request.C<UserTraining>( delegate( UserTraining training ){
				trainingsBySlot[training.TRAINING_SLOT] = training;
				trainings = new List<UserTraining>( trainingsBySlot.Values );
				IndexTrainings();
				B( delegate( VLB result ){
					onDone( training );
				} );
			}, null );
		}
		/// <summary>
		/// Same slot update, but with no unit refresh, so onDone runs at once.
		/// </summary>
		public void C( int slot, System.Action<UserTraining> onDone ){
			QP request = new QP( "unit/open_training_slot" );
			request.B( "training_slot", slot );
			request.C<UserTraining>( delegate( UserTraining training ){
				trainingsBySlot[training.TRAINING_SLOT] = training;
				trainings = new List<UserTraining>( trainingsBySlot.Values );
				IndexTrainings();
				onDone( training );
			}, null );
		}
		/// <summary>
		/// Null when no training occupies slot.
		/// </summary>
		public UserTraining glc( int slot ){
			UserTraining training = null;
			if( !trainingsBySlot.TryGetValue( slot, out training ) ){
				return null;
			}
			return training;
		}
		/// <summary>
		/// Null when the unit is in no training.
		/// </summary>
		public UserTraining glx( long unitSeq ){
			UserTraining training = null;
			if( !trainingsByUnit.TryGetValue( unitSeq, out training ) ){
				return null;
			}
			return training;
		}
		/// <summary>
		/// The equip-char manager call runs first in both cases; on success onDone goes through the
		/// incremental unit fetch.
		/// </summary>
		public void C( List<long> unitSeqs, System.Action<VLB> onDone ){
			QP request = new QP( "unit/exchange_apt" );
			request.B( "seq_list", unitSeqs );
			request.B<VLB>( delegate( VLB result ){
				global::MainDataManager.GetEquipCharManager().B( MEB.VBB.C );
				if( result.RESULT ){
					B( onDone );
				}else{
					onDone( result );
				}
			}, null );
		}
		/// <summary>
		/// 2 to the power of (RANK - 3), times the stage manager's exchangeAPTPerRank, and 0 below
		/// rank 3. Rank 5 gives 2^2 = 4, so with exchangeAPTPerRank 10 the result is 40; rank 3
		/// gives 1 × 10.
		/// </summary>
		public int gly( long unitSeq ){
			global::UnitInfo unit = glv( unitSeq );
			int exponent = unit.RANK - 3;
			if( exponent < 0 ){
				return 0;
			}
			return ( int )Mathf.Pow( 2f, ( float )exponent ) * global::MainDataManager.GetStageManager().cjf.exchangeAPTPerRank;
		}
		/// <summary>
		/// Refreshes only the lists that had entries in the request, then passes the parsed reply
		/// to onDone.
		/// </summary>
		public void H( List<long> itemSeqs, List<long> accessorySeqs, System.Action<VLB> onDone ){
			QP request = new QP( "item/sell_equip_list" );
			request.B( "item_list", itemSeqs );
			request.B( "acc_list", accessorySeqs );
			request.B( new YO.VO( delegate( string response ){
				global::MainDataManager.GetEquipCharManager().B( MEB.VBB.C );
				if( itemSeqs.Count > 0 ){
					RefreshItems();
				}
				if( accessorySeqs.Count > 0 ){
					RefreshAccessories();
				}
				VLB result = LitJson2.JsonMapper.ToObject<VLB>( response );
				onDone( result );
			} ), null );
		}
		/// <summary>
		/// Refreshes items when item sequences were consumed or type is "ITEM", then accessories
		/// under the same rule for "ACCESSORY", chaining the steps so that HZ.O and onDone follow
		/// the last refresh needed; onDone always gets the level-up reply. Type "ITEM" with two
		/// accessory sequences runs C, then D, then notifies.
		/// </summary>
		public void D( string type, long seq, List<long> itemSeqs, List<long> accessorySeqs, System.Action<VLB> onDone ){
			QP request = new QP( "item/equip_level_up" );
			request.C( "type", type );
			request.B( "seq", seq );
			request.B( "item_list", itemSeqs );
			request.B( "acc_list", accessorySeqs );
			request.B( new YO.VO( delegate( string response ){
				global::MainDataManager.GetEquipCharManager().B( MEB.VBB.C );
				VLB result = LitJson2.JsonMapper.ToObject<VLB>( response );
				if( itemSeqs.Count > 0 || type == "ITEM" ){
					C( delegate( VLB itemResult ){
						if( accessorySeqs.Count > 0 || type == "ACCESSORY" ){
							D( delegate( VLB accessoryResult ){
								Notify( TBB.HZ.O );
								onDone( result );
							} );
						}else{
							Notify( TBB.HZ.O );
							onDone( result );
						}
					} );
				}else if( accessorySeqs.Count > 0 || type == "ACCESSORY" ){
					D( delegate( VLB accessoryResult ){
						Notify( TBB.HZ.O );
						onDone( result );
					} );
				}else{
					Notify( TBB.HZ.O );
					onDone( result );
				}
			} ), null );
		}
		/// <summary>
		/// Recomputes every stat label with the same MR.B calls used by the static initializers.
		/// </summary>
		public void V(){
			cph = MR.B( "HP" );
			cpi = MR.B( "물리공격" );
			cpj = MR.B( "마법공격" );
			cpk = MR.B( "치유량" );
			cpl = MR.B( "물리방어" );
			cpm = MR.B( "마법방어" );
			cpn = MR.B( "크리티컬" );
			cpo = MR.B( "공격속도" );
			cpp = MR.B( "적중률" );
			cpq = MR.B( "회피율" );
			cpr = MR.B( "물리관통" );
			cps = MR.B( "마법관통" );
			cpt = MR.B( "피해감소" );
			cpu = MR.B( "스킬속도" );
			cpv = MR.B( "군중제어저항" );
			cpw = MR.B( "상태이상저항" );
		}
		private void OnItemUpgradeDone( string response ){
			global::MainDataManager.GetEquipCharManager().B( MEB.VBB.C );
			RefreshItems();
		}
		private void OnAccessoryUpgradeDone( string response ){
			global::MainDataManager.GetEquipCharManager().B( MEB.VBB.C );
			RefreshAccessories();
		}
		/// <summary>
		/// Runs AfterItemEquip and then refreshes items, so item listeners fire once the merge is
		/// done.
		/// </summary>
		private void OnItemEquip( string response ){
			AfterItemEquip( response );
			RefreshItems();
		}
		/// <summary>
		/// Runs AfterAccessoryEquip and then refreshes accessories.
		/// </summary>
		private void OnAccessoryEquip( string response ){
			AfterAccessoryEquip( response );
			RefreshAccessories();
		}

		// 장신구 정보를 보인다: 그 장신구를 고른 것으로 두고 (glz) 장신구 정보 화면들에 알린다 (SELECT_USER_ACCESSORY)
		public void ShowAccessoryInfoPopup( UserAccessory accessory ){
			glz( accessory );
			global::MainDataManager.instance.NotifyView( global::Defines.MPEvent.SELECT_USER_ACCESSORY );
		}
	}
}
