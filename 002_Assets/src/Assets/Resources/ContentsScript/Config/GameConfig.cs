/*
 * Forwards setBgm, and the call made in Start, to bgmConfig.B, which refreshes playback from the
 * BGM setting.
 */
using UnityEngine;
using A;

public class GameConfig : MonoBehaviour
{
	public WorldBgmConfig bgmConfig;
	private void Start ()
	{
		this.setBgm();
		this.bgmConfig.B();
	}

	public void setBgm()
	{
		this.bgmConfig.B();
	}
}
