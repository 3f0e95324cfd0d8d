/*
 * Starts or stops looping background music on the AudioSource of this object, following the BGM
 * setting read through SO.gbf, and can swap in a new clip. OnEnable and the parameterless B both
 * go to playBgm or stopBgm, and B(AudioClip) assigns a changed clip and then reuses B.
 */
using UnityEngine;

public class BgmConfig : MonoBehaviour
{
    private void OnEnable()
    {
        B();
    }

    public void B()
    {
        if (A.SO.gbf())
        {
            playBgm();
        }
        else
        {
            stopBgm();
        }
    }

    private void playBgm()
    {
        AudioSource source = gameObject.GetComponent<AudioSource>();
        if (source == null)
            return;
        if (source.clip == null)
            return;

        if (source.isPlaying)
            return;

        source.loop = true;
        source.Play();
    }

    private void stopBgm()
    {
        AudioSource source = gameObject.GetComponent<AudioSource>();
        if (source == null)
            return;
        if (source.clip == null)
            return;

        if (!source.isPlaying)
            return;
        source.Stop();
    }

    public void B(AudioClip clip)
    {
        if (!A.SO.gbf())
        {
            stopBgm();
            return;
        }
        if (clip == null)
        {
            stopBgm();
            return;
        }
        AudioSource source = gameObject.GetComponent<AudioSource>();
    	if (source == null)
    	    return;
    	// When the clip is the same, it returns early, so a track that is already assigned is not
    	// restarted.
    	if (source.clip == clip)
    	    return;

        source.clip = clip;
    	B();
    }
}
