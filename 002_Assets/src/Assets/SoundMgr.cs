/*
 * Plays the button click sound through a static reference to the most recently awakened SoundMgr.
 */
using UnityEngine;

public class SoundMgr : MonoBehaviour
{
    private static SoundMgr instance;

    public AudioClip btnClip;

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        // Clears the reference only if it is still this one, so a newer instance isn't dropped.
        if (instance == this)
            instance = null;
    }

    // 버튼 효과음: 효과음 설정이 ON일 때만 울린다.
    public static void PlayBtnSound()
    {
        // Any missing piece makes the call a silent no-op.
        if (instance == null)
            return;
        if (A.SO.B() != "ON")
            return;
        if (instance.btnClip == null)
            return;

        AudioSource source = instance.gameObject.GetComponent<AudioSource>();
        if (source == null)
            return;

        source.clip = instance.btnClip;
        source.loop = false;
        source.Play();
    }
}
