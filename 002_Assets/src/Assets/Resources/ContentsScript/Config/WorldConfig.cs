/*
 * Picks tutorial or lobby music for the world and fades the audio component between them. OnEnable
 * registers the first instance for the static calls, resets state, and either starts polling the
 * stored tutorial step or switches to the lobby; Update keeps polling until the step stops
 * qualifying. Update also drives two fade channels on the same volume: the per-instance fadeState
 * for clip switches and the static fadeAllStatus set by G and H.
 */
using System;
using UnityEngine;
using A;
using GameCore;

public class WorldBgmConfig : BgmConfig
{
    private enum State
    {
        NONE,
        LOBBY,
        TUTORIAL
    }
    private State state = State.NONE;
    
    public AudioClip tutorialAudio;
    public AudioClip lobbyAudio;

    private bool isTutorialCheck = false;
    private int tutorialResult = -1;
    
    private int tutorialLimit = 2; //튜토리얼 완전 승리 조건
    /// <summary>
    /// normalVolume is both the fade target and the fade rate per second, so a full fade from 1 to
    /// 0 takes about one second.
    /// </summary>
    private float normalVolume = 1f;

    private int fadeState;
    private const int FADE_OUT = 1;
    private const int FADE_IN = 2;
    private const int FADE_OUT_IN_STATE_SWTICH = 3;
    
    private static int fadeAllStatus;
    private const int FADE_ALL_OUT = 1;
    private const int FADE_ALL_IN = 2;
    System.Action switchToLobbyCallback = null;

    static WorldBgmConfig instance = null;
    
	public WorldBgmConfig()
	{
		
	}
	
    private void OnEnable()
    {
        if(instance == null)
        {
            instance = this;
        }

        state = State.NONE;
        long userSeq = MainDataManager.GetEquipCharManager().gmq().USER_SEQ;
        int tutorialStep = PlayerPrefsUtil.GetInt("TUTORIAL_" + userSeq);
        // With tutorialLimit 2, stored steps such as 0 or 1 enable polling, while 2, anything
        // higher, or -99 go straight to the lobby.
        if (tutorialStep != -99 && tutorialStep < tutorialLimit)
        {
            this.isTutorialCheck = true;
        }
        else
        {
            this.switchToLobby();
        }
    }

	void Update ()
	{
        if(isTutorialCheck)
        {
            long userSeq = MainDataManager.GetEquipCharManager().gmq().USER_SEQ;
            int tutorialStep = PlayerPrefsUtil.GetInt("TUTORIAL_" + userSeq);
            if(tutorialResult != tutorialStep)
            {
                tutorialResult = tutorialStep;
            }
            if (tutorialStep != -99 && tutorialStep < tutorialLimit) //유저 승리 : 진행 중 or 패배
            {
                switchToTutorial();
            }
            else //유저 승리 : 완료 
            {
                this.switchToLobby();
                isTutorialCheck = false;
            }
        }

        // When volume reaches zero, the state moves to FADE_IN and the callback swaps in and plays
        // the new clip; the FADE_IN block below then starts raising the volume in the same frame.
        if (fadeState == FADE_OUT) 
        {
            audio.volume -= normalVolume * Time.deltaTime;
			
			// FADE_OUT Finish
            if (audio.volume <= 0) 
            {
                fadeState = FADE_IN;
                switchToLobbyCallback();
            }
        }
        
        if (fadeState == FADE_IN)
        {
            audio.volume += normalVolume * Time.deltaTime;
			
			if (audio.volume >= normalVolume)
           	{
				// FADE_IN Finish
				fadeState = 0;
           	}
        }
        
        // This mode, set by switchToTutorial, skips fading: it restores full volume and runs the
        // callback in a single frame.
        if (fadeState == FADE_OUT_IN_STATE_SWTICH) 
        {
            audio.volume = normalVolume;
			
			// FADE_IN Finish
			fadeState = 0;
			
			switchToLobbyCallback();
        }
        
        // fadeAllStatus is static and read by every enabled instance, and it can run alongside
        // fadeState on the same volume.
        if (fadeAllStatus == FADE_ALL_OUT) 
        {
            audio.volume -= normalVolume * Time.deltaTime;
			if (audio.volume <= 0)
           	{
				// FADE_ALL_OUT Finish
				fadeAllStatus = 0;
           	}
        }
        
        if (fadeAllStatus == FADE_ALL_IN)
        {
            audio.volume += normalVolume * Time.deltaTime;
			if (audio.volume >= normalVolume)
           	{
                // FADE_ALL_IN Finish
                fadeAllStatus = 0;
           	}
        }
    }

    private void switchToTutorial()
    {
        if (state == State.TUTORIAL)
            return;
        
        state = State.TUTORIAL;
        
        if (SO.gbf())
        {
            fadeState = FADE_OUT_IN_STATE_SWTICH;
            switchToLobbyCallback = switchToTutorialEnd;
        }
        else
        {
            audio.clip = tutorialAudio;
        }
    }
    
    private void switchToTutorialEnd()
    {
        audio.clip = tutorialAudio;
        if (SO.gbf())
        {
            audio.Stop();
            audio.Play();
        }
    }

    /// <summary>
    /// B(true) applies the tutorial clip and B(false) the lobby clip on the registered instance
    /// right away, with no fade and no change to state.
    /// </summary>
    public static void B(bool a)
    {
        if (a)
        {
            WorldBgmConfig.instance.switchToTutorialEnd();
        }
        else
        {
            instance.switchToLobbyEnd();
        }
    }
    
    private void switchToLobby()
    {
        if (state == State.LOBBY)
            return;
        
        state = State.LOBBY;
        
        if (SO.gbf())
        {
            fadeState = FADE_OUT;
            switchToLobbyCallback = switchToLobbyEnd;
            // fade out end
        }
        else
        {
            audio.clip = lobbyAudio;
    	}
    }
    
    private void switchToLobbyEnd()
    {
        audio.clip = lobbyAudio;
        if (SO.gbf())
        {
            audio.Stop();
            audio.Play();
        }
    }

    public static void G()
    {
        fadeAllStatus = FADE_ALL_OUT;
    }
    
    public static void H()
    {
        fadeAllStatus = FADE_ALL_IN;
    }
}
