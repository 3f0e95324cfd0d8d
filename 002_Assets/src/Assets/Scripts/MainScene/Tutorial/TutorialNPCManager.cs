/*
 * Runs the tutorial dialogue display. Each line shows one NPC portrait on the left or right, plus
 * a dialog box with text, a name plate and a tap prompt. Start builds three tables keyed by the
 * NPC enum: scene prefabs taken from the Inspector-filled newNpcList, hero and job index pairs
 * that name a texture for the other NPCs, and display names read mostly from MainDataManager hero
 * data. showNPC uses the prefab when one is registered and otherwise the texture entry. It places
 * the portrait with getCustomNPCPos, shifts the dialog pieces by getCustomDialogPos, and records
 * lastNpc so the next call hides portraits only when the speaker changes. isTyping and endTyping
 * forward to the typing controller on the dialog label, and hideAllContents clears everything.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialNPCManager : MonoBehaviour {

	public GameObject[] npcList;

	/// <summary>
	/// Serializable so the Inspector can show these slots. updateDic reads nine of them (Arthur,
	/// Enji, Guinevere1, Guinevere2, Hekate, Dane, Roki, Knightingale, Cargass) and registers each
	/// one that is assigned.
	/// </summary>
	[System.Serializable]
	public class NpcList{
		public GameObject Arthur;
		public GameObject Enji;
		public GameObject Guinevere1;
		public GameObject Guinevere2;
		public GameObject Hekate;
		public GameObject Dane;
		public GameObject Roki;
		public GameObject Knightingale;
		
		public GameObject JangGilsan1;
		public GameObject JangGilsan2;
		public GameObject JangBogo1;
		public GameObject JangBogo2;

		public GameObject Alcmene;

		public GameObject Wolfman1;
		public GameObject Wolfman2;

		public GameObject DarkSkull1;
		public GameObject DarkSkull2;

		public GameObject KingLion1;
		public GameObject KingLion2;

		public GameObject Pandora1;
		public GameObject Pandora2;

		public GameObject Gretel1;
		public GameObject Gretel2;

		public GameObject Alice;

		public GameObject Garuda;

		public GameObject Thor;

		public GameObject Musashi;

		public GameObject Alecsh1;
		public GameObject Alecsh2;

		public GameObject Heimdal;

		public GameObject Kadmos;

		public GameObject Liaus;

		public GameObject MegaFloral1;
		public GameObject MegaFloral2;

		public GameObject Kunoichi;

		public GameObject Kira1;
		public GameObject Kira2;

		public GameObject Arion;

		public GameObject Athena;

		public GameObject Artemis;

		public GameObject Yang1;
		public GameObject Yang2;

		public GameObject Panova;

		public GameObject Tarde;

		public GameObject JeanValjean;

		public GameObject Freyja;

		public GameObject Ira;

		public GameObject Calliope1;
		public GameObject Calliope2;

		public GameObject Cupid;

		public GameObject Zephyros;

		public GameObject Landy;

		public GameObject Cargass;

		public GameObject Dolon;

		public GameObject Empty;
	}

	/// <summary>
	/// Inspector-filled source for npcDic, read once in Start by updateDic.
	/// </summary>
	public NpcList newNpcList;

	/// <summary>
	/// Text shown here is passed through Global.ReplaceTutorialText first. This label's GameObject
	/// also carries the TutorialTypeWordController used by isTyping and endTyping.
	/// </summary>
	public UILabel dialogLabel;
	public GameObject dialogBG;
	/// <summary>
	/// showNPC activates this only when hasBackground is false.
	/// </summary>
	public GameObject darkBG;

	public UILabel NameLabel;
	public GameObject Name_BG;

	/// <summary>
	/// Prefab portraits by NPC, with entries only for NPCs whose newNpcList slot is assigned.
	/// showNPC checks it before npcTextureDic, so a registered prefab always wins over a texture
	/// entry.
	/// </summary>
	private Dictionary<NPC, GameObject> npcDic;

	/// <summary>
	/// One shared texture widget serves every NPC without a prefab. npcTextureDic holds the hero
	/// and job indices that form its image name.
	/// </summary>
	public UITexture NpcTexture;
	private Dictionary<NPC, NpcTextureInfo> npcTextureDic;

	/// <summary>
	/// Names shown in NameLabel, filled by updateNameDic. Empty has no entry.
	/// </summary>
	private Dictionary<NPC, string> npcNameDic;

	/// <summary>
	/// Tap prompt. showNPC activates it and schedules its Animation to play on every successful
	/// call.
	/// </summary>
	public GameObject NextTouch;

	/// <summary>
	/// Numbered from 0 in declaration order. Paired 1/2 members share a name and hero index but
	/// differ in job index in npcTextureDic. Empty marks "nothing shown yet" in lastNpc and has no
	/// prefab, texture or name entry, so showNPC(Empty, ...) returns early after possibly hiding
	/// the previous portrait.
	/// </summary>
	public enum NPC {
		Arthur = 0,
		Enji,
		Guinevere1,
		Guinevere2,
		Hekate,
		Dane,
		Roki,
		Knightingale,
		
		JangGilsan1,
		JangGilsan2,
		JangBogo1,
		JangBogo2,
		
		Alcmene,
		
		Wolfman1,
		Wolfman2,
		
		DarkSkull1,
		DarkSkull2,
		
		KingLion1,
		KingLion2,
		
		Pandora1,
		Pandora2,
		
		Gretel1,
		Gretel2,
		
		Alice,
		
		Garuda,
		
		Thor,
		
		Musashi,
		
		Alecsh1,
		Alecsh2,
		
		Heimdal,
		
		Kadmos,
		
		Liaus,
		
		MegaFloral1,
		MegaFloral2,
		
		Kunoichi,
		
		Kira1,
		Kira2,
		
		Arion,
		
		Athena,
		
		Artemis,
		
		Yang1,
		Yang2,
		
		Panova,
		
		Tarde,
		
		JeanValjean,
		
		Freyja,
		
		Ira,
		
		Calliope1,
		Calliope2,
		
		Cupid,
		
		Zephyros,
		
		Landy,
		
		Cargass,
		
		Dolon,
		
		Empty
	}

	/// <summary>
	/// Chooses between LEFT_SET and RIGHT_SET; the per-NPC offsets flip their x sign with it.
	/// </summary>
	public enum POSITION {
		LEFT = 0,
		RIGHT,
	}

	/// <summary>
	/// Speaker of the last successful showNPC call. It starts as Empty, so the first call hides
	/// nothing.
	/// </summary>
	private NPC lastNpc = NPC.Empty;

	/// <summary>
	/// updateDic must run before any show or hide call. Until then npcDic is null: showNPC returns
	/// early, and hideAllNPC would throw on the null dictionary.
	/// </summary>
	void Start(){

		updateDic ();
		updateNameDic ();
	}

	/// <summary>
	/// Fills npcDic from newNpcList and npcTextureDic from a fixed table. Dictionary.Add throws on
	/// a repeated key, so a second call on the same component would throw.
	/// </summary>
	void updateDic(){
		if (npcDic == null) {
			npcDic = new Dictionary<NPC, GameObject>();
		}

		addDic (NPC.Arthur, newNpcList.Arthur);
		addDic (NPC.Enji, newNpcList.Enji);
		addDic (NPC.Guinevere1, newNpcList.Guinevere1);
		addDic (NPC.Guinevere2, newNpcList.Guinevere2);
		addDic (NPC.Hekate, newNpcList.Hekate);
		addDic (NPC.Dane, newNpcList.Dane);
		addDic (NPC.Roki, newNpcList.Roki);
		addDic (NPC.Knightingale, newNpcList.Knightingale);
		addDic (NPC.Cargass, newNpcList.Cargass);

		if (npcTextureDic == null) {
			npcTextureDic = new Dictionary<NPC, NpcTextureInfo> ();
		}

		// Each entry is (hero index, job index). showNPC turns Thor's (4, 10) into the texture
		// name "hero_4_10". Paired NPCs share the hero index: Kira1 and Kira2 both use 36, with
		// jobs 98 and 100.
		npcTextureDic.Add (NPC.JangGilsan1, new NpcTextureInfo (5, 9));
		npcTextureDic.Add (NPC.JangGilsan2, new NpcTextureInfo (5, 13));
		npcTextureDic.Add (NPC.JangBogo1, new NpcTextureInfo (6, 15));
		npcTextureDic.Add (NPC.JangBogo2, new NpcTextureInfo (6, 18));
		npcTextureDic.Add (NPC.Alcmene, new NpcTextureInfo (58, 136));
		npcTextureDic.Add (NPC.Wolfman1, new NpcTextureInfo (18, 44));
		npcTextureDic.Add (NPC.Wolfman2, new NpcTextureInfo (18, 47));
		npcTextureDic.Add (NPC.DarkSkull1, new NpcTextureInfo (29, 67));
		npcTextureDic.Add (NPC.DarkSkull2, new NpcTextureInfo (29, 70));
		npcTextureDic.Add (NPC.KingLion1, new NpcTextureInfo (3, 1));
		npcTextureDic.Add (NPC.KingLion2, new NpcTextureInfo (3, 6));
		npcTextureDic.Add (NPC.Pandora1, new NpcTextureInfo (20, 49));
		npcTextureDic.Add (NPC.Pandora2, new NpcTextureInfo (20, 54));
		npcTextureDic.Add (NPC.Gretel1, new NpcTextureInfo (14, 31));
		npcTextureDic.Add (NPC.Gretel2, new NpcTextureInfo (14, 38));
		npcTextureDic.Add (NPC.Alice, new NpcTextureInfo (33, 78));
		npcTextureDic.Add (NPC.Garuda, new NpcTextureInfo (27, 67));
		npcTextureDic.Add (NPC.Thor, new NpcTextureInfo (4, 10));
		npcTextureDic.Add (NPC.Musashi, new NpcTextureInfo (7, 16));
		npcTextureDic.Add (NPC.Alecsh1, new NpcTextureInfo (41, 128));
		npcTextureDic.Add (NPC.Alecsh2, new NpcTextureInfo (41, 130));
		npcTextureDic.Add (NPC.Heimdal, new NpcTextureInfo (28, 68));
		npcTextureDic.Add (NPC.Kadmos, new NpcTextureInfo (39, 116));
		npcTextureDic.Add (NPC.Liaus, new NpcTextureInfo (38, 108));
		npcTextureDic.Add (NPC.MegaFloral1, new NpcTextureInfo (32, 79));
		npcTextureDic.Add (NPC.MegaFloral2, new NpcTextureInfo (32, 81));
		npcTextureDic.Add (NPC.Kunoichi, new NpcTextureInfo (12, 32));
		npcTextureDic.Add (NPC.Kira1, new NpcTextureInfo (36, 98));
		npcTextureDic.Add (NPC.Kira2, new NpcTextureInfo (36, 100));
		npcTextureDic.Add (NPC.Arion, new NpcTextureInfo (63, 158));
		npcTextureDic.Add (NPC.Athena, new NpcTextureInfo (10, 28));
		npcTextureDic.Add (NPC.Artemis, new NpcTextureInfo (22, 57));
		npcTextureDic.Add (NPC.Yang1, new NpcTextureInfo (30, 75));
		npcTextureDic.Add (NPC.Yang2, new NpcTextureInfo (30, 77));
		npcTextureDic.Add (NPC.Panova, new NpcTextureInfo (57, 133));
		npcTextureDic.Add (NPC.Tarde, new NpcTextureInfo (56, 129));
		npcTextureDic.Add (NPC.JeanValjean, new NpcTextureInfo (9, 22));
		npcTextureDic.Add (NPC.Freyja, new NpcTextureInfo (19, 51));
		npcTextureDic.Add (NPC.Ira, new NpcTextureInfo (35, 91));
		npcTextureDic.Add (NPC.Calliope1, new NpcTextureInfo (43, 138));
		npcTextureDic.Add (NPC.Calliope2, new NpcTextureInfo (43, 142));
		npcTextureDic.Add (NPC.Cupid, new NpcTextureInfo (21, 58));
		npcTextureDic.Add (NPC.Zephyros, new NpcTextureInfo (26, 66));
		npcTextureDic.Add (NPC.Landy, new NpcTextureInfo (61, 155));
		npcTextureDic.Add (NPC.Dolon, new NpcTextureInfo (44, 144));
	}

	/// <summary>
	/// Skips unassigned slots. An NPC with no prefab then has no npcDic entry, and showNPC falls
	/// back to npcTextureDic or returns.
	/// </summary>
	void addDic(NPC npc, GameObject go){
		if (go != null) {
			npcDic.Add(npc, go);
		}
	}

	/// <summary>
	/// Deactivates every registered prefab and the shared texture. It touches only portraits and
	/// leaves the dialog widgets as they are.
	/// </summary>
	void hideAllNPC(){
		foreach (KeyValuePair<NPC, GameObject> k in npcDic) {
			k.Value.SetActive(false);
		}

		NpcTexture.gameObject.SetActive (false);
	}

	/// <summary>
	/// Hides the portraits, dialog box, label, dark overlay, name plate and tap prompt. lastNpc is
	/// not reset, so the next showNPC with a different speaker still calls hideAllNPC.
	/// </summary>
	public void hideAllContents(){
		hideAllNPC ();

		dialogLabel.gameObject.SetActive (false);
		dialogBG.SetActive (false);
		darkBG.SetActive (false);
		Name_BG.SetActive (false);

		NextTouch.SetActive (false);
	}

	/// <summary>
	/// Base local positions for a speaker on the left. RIGHT_SET mirrors the x of the NPC, dialog
	/// background and name plate, but not of the label (-235 against -315).
	/// </summary>
	private static class LEFT_SET{
		public static Vector3 NPC_POS = new Vector3 (-380, -70, -2000);
		public static Quaternion NPC_ROT = new Quaternion (0, 0, 0, 0);
		public static Vector3 DIALOG_BG_POS = new Vector3 (40, -200, -10000);
		public static Vector3 DIALOG_LABEL_POS = new Vector3 (-235, -200, -10500);
		public static Vector3 Name_BG_POS = new Vector3 (230, -90, -10500);
	}

	/// <summary>
	/// Apart from positions, NPC_ROT is what changes for prefab portraits on the right. Texture
	/// portraits use UITexture.Flip instead.
	/// </summary>
	private static class RIGHT_SET{
		public static Vector3 NPC_POS = new Vector3 (380, -70, -2000);
		public static Quaternion NPC_ROT = new Quaternion (0, 180, 0, 0);
		public static Vector3 DIALOG_BG_POS = new Vector3 (-40, -200, -10000);
		public static Vector3 DIALOG_LABEL_POS = new Vector3 (-315, -200, -10500);
		public static Vector3 Name_BG_POS = new Vector3 (-230, -90, -10500);
	}

	/// <summary>
	/// Shows speaker n on side p with the given line, and shows darkBG when hasBackground is false.
	/// It returns without touching the dialog if the dictionaries are not built or n has neither a
	/// prefab nor a texture entry. In that case lastNpc keeps its old value.
	/// </summary>
	public void showNPC(NPC n, POSITION p, string dialog, bool hasBackground){
		// Portraits are hidden only when the speaker changes, so repeating the same NPC leaves its
		// portrait active between lines.
		if (lastNpc != NPC.Empty) {
			if(lastNpc != n){
				hideAllNPC();
			}
		}

		if (npcDic == null || npcTextureDic == null) {
			return;
		}

		if (npcDic.ContainsKey (n) == false) {
			if (npcTextureDic.ContainsKey (n) == false) {
				return;
			}
		}

		// Prefab path: the portrait is placed, rotated and activated directly in this method.
		if (npcDic.ContainsKey (n)) {
			GameObject targetObj = npcDic [n];
			targetObj.transform.localPosition = getCustomNPCPos (n, p);
			targetObj.transform.localRotation = p == POSITION.LEFT ? LEFT_SET.NPC_ROT : RIGHT_SET.NPC_ROT;
			targetObj.SetActive(true);
		} else if (npcTextureDic.ContainsKey (n)) {
			// Texture path: position, scale, flip and activation happen inside the callback passed
			// to FQ.B, not in this method's own body.
			NpcTextureInfo info = npcTextureDic[n];
			FQ.B(NpcTexture, "hero_" + info.HERO_IDX + "_" + info.JOB_IDX, true, ()=>{
				// Texture portraits sit 230 lower than prefab ones. Kira2 on the LEFT gets (-485,
				// -70, -2000) from getCustomNPCPos and ends at (-485, -300, -2000).
				NpcTexture.transform.localPosition = getCustomNPCPos(n, p) + new Vector3(0, -230, 0);
				NpcTexture.transform.localScale = NpcTexture.transform.localScale * 1.5f;
				// Right-side texture portraits are mirrored horizontally instead of rotated.
				NpcTexture.flip = p == POSITION.LEFT ? UITexture.Flip.Nothing : UITexture.Flip.Horizontally;
				NpcTexture.gameObject.SetActive(true);
			});
		}	

		// The dialog pieces start from the side's base set, then all three get the same per-NPC x
		// offset. For Arthur on the LEFT: dialogBG 40 + 130 = 170, label -235 + 130 = -105, name
		// plate 230 + 130 = 360.
		dialogBG.transform.localPosition = p == POSITION.LEFT ? LEFT_SET.DIALOG_BG_POS : RIGHT_SET.DIALOG_BG_POS;
		dialogLabel.transform.localPosition = p == POSITION.LEFT ? LEFT_SET.DIALOG_LABEL_POS : RIGHT_SET.DIALOG_LABEL_POS;
		Name_BG.transform.localPosition = p == POSITION.LEFT ? LEFT_SET.Name_BG_POS : RIGHT_SET.Name_BG_POS;

		Vector3 v = getCustomDialogPos(n, p);
		dialogBG.transform.localPosition += v;
		dialogLabel.transform.localPosition += v;
		Name_BG.transform.localPosition += v;

		dialogLabel.text = Global.ReplaceTutorialText(dialog);

		// Falls back to a blank name instead of throwing when n has no entry.
		NameLabel.text = npcNameDic.ContainsKey(n) ? npcNameDic[n] : string.Empty;

		// Turning the label off and on, even when it is already active, makes Unity send OnDisable
		// and OnEnable to its components, such as the TutorialTypeWordController, for each new
		// line.
		dialogLabel.gameObject.SetActive (false);
		dialogLabel.gameObject.SetActive (true);
		dialogBG.SetActive (true);
		Name_BG.SetActive(true);
		
		NextTouch.SetActive(true);

		// The dark overlay appears only when the caller reports no background of its own.
		darkBG.SetActive (!hasBackground);
		// The tap prompt's Animation is played from a callback given a 0.2f delay. If the prompt
		// had no Animation component, GetComponent would return null and the call would throw
		// inside that callback.
		Util.GameExtensions.InvokeDelayed (this, () => {
			Animation anim = NextTouch.GetComponent<Animation>();
			bool b = anim.Play();
		}, 0.2f);

		// Set only on the success path, so the next call compares against the speaker actually
		// shown.
		lastNpc = n;
	}

	/// <summary>
	/// Both methods forward to the TutorialTypeWordController on the dialog label, fetched with
	/// GetComponent on each call. If that component is absent, the call throws
	/// NullReferenceException.
	/// </summary>
	public bool isTyping(){
		return dialogLabel.GetComponent<TutorialTypeWordController> ().isTyping ();
	}

	public void endTyping(){
		dialogLabel.GetComponent<TutorialTypeWordController> ().endTyping ();
	}

	/// <summary>
	/// Starts from the side's base NPC position and overrides it for a few NPCs. Cargass and Tarde
	/// change only on the RIGHT (445 and 230 instead of 380). Arthur, Hekate, Enji and Kira2 use
	/// their own mirrored x on both sides. Every other NPC keeps ±380.
	/// </summary>
	Vector3 getCustomNPCPos(NPC n, POSITION p){

		Vector3 v = p == POSITION.LEFT ? LEFT_SET.NPC_POS : RIGHT_SET.NPC_POS;

		switch (n) {
		case NPC.Cargass:
			v = p == POSITION.LEFT ? v : new Vector3 (445, -70, -2000);
			break;

		case NPC.Tarde:
			v = p == POSITION.LEFT ? v : new Vector3 (230, -70, -2000);
			break;

		case NPC.Arthur:
			v = p == POSITION.LEFT ? new Vector3 (-400, -70, -2000) : new Vector3 (400, -70, -2000);
			break;

		case NPC.Hekate:
			v = p == POSITION.LEFT ? new Vector3 (-308, -70, -2000) : new Vector3 (308, -70, -2000);
			break;

		case NPC.Enji:
			v = p == POSITION.LEFT ? new Vector3 (-415, -70, -2000) : new Vector3 (415, -70, -2000);
			break;

		case NPC.Kira2:
			v = p == POSITION.LEFT ? new Vector3 (-485, -70, -2000) : new Vector3 (485, -70, -2000);
			break;

		default:
			break;
		}

		return v;
	}

	/// <summary>
	/// Returns an x-only shift that showNPC adds to the dialog box, label and name plate. It is
	/// positive on the LEFT and negated on the RIGHT: Dane gives (100, 0, 0) or (-100, 0, 0).
	/// Unlisted NPCs get zero and keep the base layout.
	/// </summary>
	Vector3 getCustomDialogPos(NPC n, POSITION p){

		Vector3 v = new Vector3(0, 0, 0);

		switch (n) {
		case NPC.Arthur:
			v = p == POSITION.LEFT ? new Vector3(130, 0, 0) : new Vector3(-130, 0, 0);
			break;

		case NPC.KingLion1:
		case NPC.KingLion2:
			v = p == POSITION.LEFT ? new Vector3(50, 0, 0) : new Vector3(-50, 0, 0);
			break;

		case NPC.Alice:
			v = p == POSITION.LEFT ? new Vector3(50, 0, 0) : new Vector3(-50, 0, 0);
			break;

		case NPC.Hekate:
			v = p == POSITION.LEFT ? new Vector3(30, 0, 0) : new Vector3(-30, 0, 0);
			break;

		case NPC.Thor:
			v = p == POSITION.LEFT ? new Vector3(80, 0, 0) : new Vector3(-80, 0, 0);
			break;

		case NPC.Enji:
			v = p == POSITION.LEFT ? new Vector3(10, 0, 0) : new Vector3(-10, 0, 0);
			break;

		case NPC.Dolon:
			v = p == POSITION.LEFT ? new Vector3(60, 0, 0) : new Vector3(-60, 0, 0);
			break;

		case NPC.Roki:
			v = p == POSITION.LEFT ? new Vector3(50, 0, 0) : new Vector3(-50, 0, 0);
			break;

		case NPC.Artemis:
			v = p == POSITION.LEFT ? new Vector3(70, 0, 0) : new Vector3(-70, 0, 0);
			break;

		case NPC.Dane:
			v = p == POSITION.LEFT ? new Vector3(100, 0, 0) : new Vector3(-100, 0, 0);
			break;

		case NPC.Panova:
			v = p == POSITION.LEFT ? new Vector3(130, 0, 0) : new Vector3(-130, 0, 0);
			break;

		case NPC.Tarde:
			v = p == POSITION.LEFT ? new Vector3(130, 0, 0) : new Vector3(-130, 0, 0);
			break;

		case NPC.Freyja:
			v = p == POSITION.LEFT ? new Vector3(120, 0, 0) : new Vector3(-120, 0, 0);
			break;

		case NPC.Ira:
			v = p == POSITION.LEFT ? new Vector3(120, 0, 0) : new Vector3(-120, 0, 0);
			break;

		case NPC.Zephyros:
			v = p == POSITION.LEFT ? new Vector3(130, 0, 0) : new Vector3(-130, 0, 0);
			break;

		case NPC.Knightingale:
			v = p == POSITION.LEFT ? new Vector3(80, 0, 0) : new Vector3(-80, 0, 0);
			break;
		case NPC.Landy:
			v = p == POSITION.LEFT ? new Vector3(100, 0, 0) : new Vector3(-100, 0, 0);
			break;

		case NPC.Kira2:
			v = p == POSITION.LEFT ? new Vector3(130, 0, 0) : new Vector3(-130, 0, 0);
			break;

		case NPC.Calliope1:
		case NPC.Calliope2:
			v = p == POSITION.LEFT ? new Vector3(50, 0, 0) : new Vector3(-50, 0, 0);
			break;

		default:
			break;
		}

		return v;
	}

	/// <summary>
	/// Static fixed label per NPC, independent of npcNameDic (which NameLabel uses) and needing no
	/// instance or Start. Paired members map to one name. The JangBogo and JangGilsan pairs return
	/// names that differ from their identifiers. Only Empty falls through to string.Empty.
	/// </summary>
	public static string getNPCName(NPC n){
		string s = string.Empty;

		switch (n) {
		case NPC.Alcmene:
			s = "Alcmene";
			break;
			
		case NPC.Alecsh1:
		case NPC.Alecsh2:
			s = "Alecsh";
			break;
			
		case NPC.Alice:
			s = "Alice";
			break;
			
		case NPC.Arion:
			s = "Arion";
			break;
			
		case NPC.Artemis:
			s = "Artemis";
			break;
			
		case NPC.Arthur:
			s = "Arthur";
			break;
			
		case NPC.Athena:
			s = "Athena";
			break;
			
		case NPC.Calliope1:
		case NPC.Calliope2:
			s = "Calliope";
			break;
			
		case NPC.Cargass:
			s = "Cargass";
			break;
			
		case NPC.Cupid:
			s = "Cupid";
			break;
			
		case NPC.Dane:
			s = "Dane";
			break;
			
		case NPC.DarkSkull1:
		case NPC.DarkSkull2:
			s = "DarkSkull";
			break;
			
		case NPC.Dolon:
			s = "Dolon";
			break;
			
		case NPC.Enji:
			s = "Enji";
			break;
			
		case NPC.Freyja:
			s = "Freyja";
			break;
			
		case NPC.Garuda:
			s = "Garuda";
			break;
			
		case NPC.Gretel1:
		case NPC.Gretel2:
			s = "Gretel";
			break;
			
		case NPC.Guinevere1:
		case NPC.Guinevere2:
			s = "Guinevere";
			break;
			
		case NPC.Heimdal:
			s = "Heimdal";
			break;
			
		case NPC.Hekate:
			s = "Hekate";
			break;
			
		case NPC.Ira:
			s = "Ira";
			break;
			
		case NPC.JangBogo1:
		case NPC.JangBogo2:
			s = "Taesan";
			break;
			
		case NPC.JangGilsan1:
		case NPC.JangGilsan2:
			s = "Maeda Keiji";
			break;
			
		case NPC.JeanValjean:
			s = "JeanValjean";
			break;
			
		case NPC.Kadmos:
			s = "Kadmos";
			break;
			
		case NPC.KingLion1:
		case NPC.KingLion2:
			s = "KingLion";
			break;
			
		case NPC.Kira1:
		case NPC.Kira2:
			s = "Kira";
			break;
			
		case NPC.Knightingale:
			s = "Knightingale";
			break;
			
		case NPC.Kunoichi:
			s = "Kunoichi";
			break;
			
		case NPC.Landy:
			s = "Landy";
			break;
			
		case NPC.Liaus:
			s = "Liaus";
			break;
			
		case NPC.MegaFloral1:
		case NPC.MegaFloral2:
			s = "MegaFloral";
			break;
			
		case NPC.Musashi:
			s = "Musashi";
			break;
			
		case NPC.Pandora1:
		case NPC.Pandora2:
			s = "Pandora";
			break;
			
		case NPC.Panova:
			s = "Panova";
			break;
			
		case NPC.Roki:
			s = "Roki";
			break;
			
		case NPC.Tarde:
			s = "Tarde";
			break;
			
		case NPC.Thor:
			s = "Thor";
			break;
			
		case NPC.Wolfman1:
		case NPC.Wolfman2:
			s = "Wolfman";
			break;
			
		case NPC.Yang1:
		case NPC.Yang2:
			s = "Yang";
			break;
			
		case NPC.Zephyros:
			s = "Zephyros";
			break;


		}

		return s;
	}

	/// <summary>
	/// Hero and job index pair; showNPC concatenates the two values into the texture name.
	/// </summary>
	private sealed class NpcTextureInfo{
		public int HERO_IDX = 0;
		public int JOB_IDX = 0;

		public NpcTextureInfo(int hero, int job){
			HERO_IDX = hero;
			JOB_IDX = job;
		}
	}

	/// <summary>
	/// Builds display names, mostly HERO_NAME from MainDataManager.instance.GetHeroData by hero
	/// index. Enji and Dane instead pass fixed text through Global.ReplaceTutorialText. It uses the
	/// indexer, so a repeat call overwrites rather than throws. It needs MainDataManager.instance
	/// ready when Start runs.
	/// </summary>
	void updateNameDic(){
		if (npcNameDic == null) {
			npcNameDic = new Dictionary<NPC, string>();
		}

		npcNameDic [NPC.Arthur] = MainDataManager.instance.GetHeroData (1).HERO_NAME;
		npcNameDic [NPC.Enji] = Global.ReplaceTutorialText("엔지");
		npcNameDic [NPC.Guinevere1] = MainDataManager.instance.GetHeroData (25).HERO_NAME;
		npcNameDic [NPC.Guinevere2] = MainDataManager.instance.GetHeroData (25).HERO_NAME;
		npcNameDic [NPC.Hekate] = MainDataManager.instance.GetHeroData (23).HERO_NAME;
		npcNameDic [NPC.Dane] = Global.ReplaceTutorialText("데인");
		npcNameDic [NPC.Roki] = MainDataManager.instance.GetHeroData (8).HERO_NAME;
		npcNameDic [NPC.Knightingale] = MainDataManager.instance.GetHeroData (31).HERO_NAME;

		// The hero indices here match HERO_IDX in npcTextureDic for the same NPC, e.g. 5 for both
		// JangGilsan entries. The name and the texture therefore share one hero index.
		npcNameDic [NPC.JangGilsan1] = MainDataManager.instance.GetHeroData (5).HERO_NAME;
		npcNameDic [NPC.JangGilsan2] = MainDataManager.instance.GetHeroData (5).HERO_NAME;
		npcNameDic [NPC.JangBogo1] = MainDataManager.instance.GetHeroData (6).HERO_NAME;
		npcNameDic [NPC.JangBogo2] = MainDataManager.instance.GetHeroData (6).HERO_NAME;

		npcNameDic [NPC.Alcmene] = MainDataManager.instance.GetHeroData (58).HERO_NAME;

		npcNameDic [NPC.Wolfman1] = MainDataManager.instance.GetHeroData (18).HERO_NAME;
		npcNameDic [NPC.Wolfman2] = MainDataManager.instance.GetHeroData (18).HERO_NAME;

		npcNameDic [NPC.DarkSkull1] = MainDataManager.instance.GetHeroData (29).HERO_NAME;
		npcNameDic [NPC.DarkSkull2] = MainDataManager.instance.GetHeroData (29).HERO_NAME;

		npcNameDic [NPC.KingLion1] = MainDataManager.instance.GetHeroData (3).HERO_NAME;
		npcNameDic [NPC.KingLion2] = MainDataManager.instance.GetHeroData (3).HERO_NAME;

		npcNameDic [NPC.Pandora1] = MainDataManager.instance.GetHeroData (20).HERO_NAME;
		npcNameDic [NPC.Pandora2] = MainDataManager.instance.GetHeroData (20).HERO_NAME;

		npcNameDic [NPC.Gretel1] = MainDataManager.instance.GetHeroData (14).HERO_NAME;
		npcNameDic [NPC.Gretel2] = MainDataManager.instance.GetHeroData (14).HERO_NAME;

		npcNameDic [NPC.Alice] = MainDataManager.instance.GetHeroData (33).HERO_NAME;

		npcNameDic [NPC.Garuda] = MainDataManager.instance.GetHeroData (27).HERO_NAME;

		npcNameDic [NPC.Thor] = MainDataManager.instance.GetHeroData (4).HERO_NAME;

		npcNameDic [NPC.Musashi] = MainDataManager.instance.GetHeroData (7).HERO_NAME;

		npcNameDic [NPC.Alecsh1] = MainDataManager.instance.GetHeroData (41).HERO_NAME;
		npcNameDic [NPC.Alecsh2] = MainDataManager.instance.GetHeroData (41).HERO_NAME;

		npcNameDic [NPC.Heimdal] = MainDataManager.instance.GetHeroData (28).HERO_NAME;

		npcNameDic [NPC.Kadmos] = MainDataManager.instance.GetHeroData (39).HERO_NAME;

		npcNameDic [NPC.Liaus] = MainDataManager.instance.GetHeroData (38).HERO_NAME;

		npcNameDic [NPC.MegaFloral1] = MainDataManager.instance.GetHeroData (32).HERO_NAME;
		npcNameDic [NPC.MegaFloral2] = MainDataManager.instance.GetHeroData (32).HERO_NAME;

		npcNameDic [NPC.Kunoichi] = MainDataManager.instance.GetHeroData (12).HERO_NAME;

		npcNameDic [NPC.Kira1] = MainDataManager.instance.GetHeroData (36).HERO_NAME;
		npcNameDic [NPC.Kira2] = MainDataManager.instance.GetHeroData (36).HERO_NAME;

		npcNameDic [NPC.Arion] = MainDataManager.instance.GetHeroData (63).HERO_NAME;

		npcNameDic [NPC.Athena] = MainDataManager.instance.GetHeroData (10).HERO_NAME;

		npcNameDic [NPC.Artemis] = MainDataManager.instance.GetHeroData (22).HERO_NAME;

		npcNameDic [NPC.Yang1] = MainDataManager.instance.GetHeroData (30).HERO_NAME;
		npcNameDic [NPC.Yang2] = MainDataManager.instance.GetHeroData (30).HERO_NAME;

		npcNameDic [NPC.Panova] = MainDataManager.instance.GetHeroData (57).HERO_NAME;

		npcNameDic [NPC.Tarde] = MainDataManager.instance.GetHeroData (56).HERO_NAME;

		npcNameDic [NPC.JeanValjean] = MainDataManager.instance.GetHeroData (9).HERO_NAME;

		npcNameDic [NPC.Freyja] = MainDataManager.instance.GetHeroData (19).HERO_NAME;

		npcNameDic [NPC.Ira] = MainDataManager.instance.GetHeroData (35).HERO_NAME;

		npcNameDic [NPC.Calliope1] = MainDataManager.instance.GetHeroData (43).HERO_NAME;
		npcNameDic [NPC.Calliope2] = MainDataManager.instance.GetHeroData (43).HERO_NAME;

		npcNameDic [NPC.Cupid] = MainDataManager.instance.GetHeroData (21).HERO_NAME;

		npcNameDic [NPC.Zephyros] = MainDataManager.instance.GetHeroData (26).HERO_NAME;

		npcNameDic [NPC.Landy] = MainDataManager.instance.GetHeroData (61).HERO_NAME;

		// Cargass is a prefab NPC in npcDic, yet its name still comes from hero data, by index
		// 20003.
		npcNameDic [NPC.Cargass] = MainDataManager.instance.GetHeroData (20003).HERO_NAME;

		npcNameDic [NPC.Dolon] = MainDataManager.instance.GetHeroData (44).HERO_NAME;
	}
}
