/*
 * Holds serialized references to the battle screen's objects, labels and sliders and has no logic
 * of its own. Related references are grouped through IK, UIUnit, UIReplay, UIUserInfo and JK, and
 * toggled features use a pair of objects each.
 */
using System;
using A;
using UnityEngine;

[Serializable]
public sealed class UIComponents
{
	/// <summary>
	/// Object set for normal play; replayMode holds the matching set for replays.
	/// </summary>
	public IK playMode;

	public IK replayMode;

	public SliderFade leftTeamHitPointSlider;

	public SliderFade rightTeamHitPointSlider;

	public UIUnit[] unit;

	public SliderFade burstGuage;

	public GameObject stageRoot;

	public GameObject leagueRoot;

	public UILabel currentWave;

	public UILabel waveCount;

	public UILabel time;

	public GameObject stagePrefab;

	public GameObject leaguePrefab;

	public GameObject runeSkillButton;

	public GameObject runeDisabledTooltip;

	public GameObject friendButton;

	public GameObject friendAlive;

	public GameObject[] leftMembers;

	public GameObject pauseButton;

	public GameObject speedButton;

	public GameObject replayExitButton;

	public GameObject bossHP;

	public UILabel[] stageNames;

	public UIUserInfo attacker;

	/// <summary>
	/// One attacker info but an array of defender infos.
	/// </summary>
	public UIUserInfo[] defender;

	public BaseCampInfoController baseCampInfo;

	/// <summary>
	/// Auto play, auto burst and double speed each have separate On and Off objects rather than one
	/// toggled object.
	/// </summary>
	public GameObject autoPlayOn;

	public GameObject autoPlayOff;

	public GameObject autoBurstOn;

	public GameObject autoBurstOff;

	public GameObject doubleSpeedOn;

	public GameObject doubleSpeedOff;

	public UIReplay replayInfo;

	public UILabel infiniteDungeonKill;

	public GameObject dungeonReady;

	public GameObject arenaReady;

	public GameObject lootGold;

	public UILabel stageElapsedTime;

	public UILabel arenaReadyCountdown;

	public GameObject arenaCancelResultPopup;

	public UILabel arenaCancelResultMsg;

	public GameObject arenaCancelButton;

	public GameObject[] gameOverDestroy;

	/// <summary>
	/// Unlike gameOverDestroy, each entry pairs its object with a float from JK that defaults to 1.
	/// </summary>
	public JK[] gameOverDelayedDestroy;

	public GameObject leftSubtitle;

	public GameObject rightSubtitle;

	public UILabel tooltipName;

	public UILabel tooltipDesc;

	public GameObject giveupBattle;

	public GameObject pauseBattle;

	public GameObject pauseBattlePopup;

	public GameObject resumeBattle;

	public GameObject leftBaseCampRootOfStaring;

	public GameObject rightBaseCampRootOfStaring;

	public GameObject leftBaseCampRoot;

	public GameObject rightBaseCampRoot;
}
