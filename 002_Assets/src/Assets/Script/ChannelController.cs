/*
 * Shows a channel number on a label, and goChannel only writes a log line.
 */
using UnityEngine;

public class ChannelController : MonoBehaviour {
	public UILabel channelLabel;
	public ChannelController() {
	}
	public void setChannel(int idx){
		this.channelLabel.text = idx.ToString();
	}
	public void goChannel(){
		GameLog.Print("-----------");
	}

}
