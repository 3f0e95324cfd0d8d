/*
 * Types out a UILabel's translated text a little at a time. OnEnable takes the label text,
 * translates it, pads it and clears the label. Update then reveals one more step every 0.05
 * seconds until d_len passes max_len, and endTyping shows the whole text at once.
 */
using UnityEngine;
using GameCore;

public class TutorialTypeWordController : MonoBehaviour {

	string text = string.Empty;
	bool is_typing = true;

	UILabel dialogLabel;
	int max_len;
	int d_len = 0;

	float nt = 0;

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
		is_typing = true;
		d_len = 0;
		dialogLabel = gameObject.GetComponent<UILabel>() ;

		if (dialogLabel != null) {
			text = Localizer.Translate( dialogLabel.text );
			max_len = text.Length + 3;
			// The padding of spaces lets the look-ahead checks below read past the last real
			// character.
			text = text + "           ";
			dialogLabel.text = string.Empty;
		}else{
			is_typing = false;
		}
	}

	// Update is called once per frame
	void Update () {

		if( is_typing ){
			nt += Time.deltaTime;
			
			if (nt > 0.05f) {
				nt = 0;
				startType ();
			}

		}

	}

	private void startType(	){

		d_len++;

		if (d_len > max_len) {
			is_typing = false;
			return;
		}

		// A space is skipped, so each tick reveals a visible character.
		if( text.Substring(d_len-1,1) == " ") {
			d_len++;
		}
		

		// An NGUI colour tag is revealed whole. For "[aabbcc]Hi", '[' is at index 0 and ']' at 7,
		// so d_len goes from 1 to 8 and the full tag appears in one step.
		if( text.Substring(d_len-1,1) == "[" ) {
			if (text.Substring (d_len + 6, 1) == "]") {
				d_len = d_len + 7;
			}
		}

		if( text.Substring(d_len-1,3) == "[-]" ) {
			d_len = d_len + 2;
		}

		dialogLabel.text = text.Substring(0,d_len).Trim();
	}

	public void endTyping() {
		is_typing = false;	
		dialogLabel.text = text.Trim();
	}

	public bool isTyping() {
		return is_typing;
	}
	  
}
