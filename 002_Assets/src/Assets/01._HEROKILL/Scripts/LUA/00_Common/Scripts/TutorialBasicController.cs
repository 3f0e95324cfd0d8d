/*
 * Runs one tutorial step that waits and then gates a button. Start tells the TutorialManager which
 * layer comes next and, when end_totrial is set, which tutorial index ends. It can also start the
 * AudioSource after delayAudio seconds. Once waitTime has passed, Update looks up the object at
 * btn_path and adds an NGUILockButton plus a UIButtonMessage that sends NextTutorial to the
 * manager. Both components are registered with the manager through addDestroy. The Add_btn_path
 * buttons are locked the same way and forward NextTutorial only when add_btn_next is set. With
 * force_next the step advances on its own instead.
 */
using A;
using UnityEngine;
using Util;

public class TutorialBasicController : MonoBehaviour
{
    public string[] Add_btn_path;

    public bool add_btn_next;

    public GameObject nextTutoLayer;

    public string btn_path = string.Empty;

    public bool end_totrial;

    public int tutorial_idx;

    public float waitTime;

    public bool force_next;

    public float delayAudio;

    public GameObject nextTouch;

    /// <summary>
    /// The cached main button. While it is null, Update repeats the lookup on each frame after the
    /// wait.
    /// </summary>
    private GameObject targetObj;

    /// <summary>
    /// Set by resetObj so the next Update sends setNextTutorial again.
    /// </summary>
    private bool reset;

    /// <summary>
    /// Seconds summed from Time.deltaTime since updates began, compared against waitTime.
    /// </summary>
    private float deltaSum;

    private void Start()
    {
        // GameObject.Find works by name, so an object called TutorialManager must be in the scene
        // before this step starts.
        GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.nextTutoLayer);
        if (this.end_totrial)
        {
            GameObject.Find("TutorialManager").SendMessage("setEndTutorial", this.tutorial_idx);
        }
        if (this.delayAudio > 0f)
        {
            GameExtensions.InvokeDelayed(this, delegate
			{
				base.gameObject.GetComponent<AudioSource>().Play();
			}, this.delayAudio);
        }
    }

    private void Update()
    {
        if (this.reset)
        {
            this.reset = false;
            GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.nextTutoLayer);
        }
        this.deltaSum += Time.deltaTime;
        if (!this.force_next)
        {
            if (this.deltaSum > this.waitTime)
            {
                if (this.targetObj == null)
                {
                    // In lobby type TW.C the path goes through LayerPathUtil.getNewPath before the
                    // lookup.
                    string path = this.btn_path;
                    if (MainDataManager.lobby_type == MainDataManager.TW.C)
                    {
                        path = LayerPathUtil.getNewPath(path);
                    }
                    this.targetObj = RR.B(path);
                    // Skipping objects that already carry an NGUILockButton keeps a button from
                    // getting a second lock and message.
                    if (this.targetObj != null && this.targetObj.GetComponent<NGUILockButton>() == null)
                    {
                        NGUILockButton component = this.targetObj.AddComponent<NGUILockButton>();
                        UIButtonMessage component2 = this.targetObj.AddComponent<UIButtonMessage>();
                        component2.target = GameObject.Find("TutorialManager");
                        component2.functionName = "NextTutorial";
                        GameObject.Find("TutorialManager").GetComponent<TutorialManager>().addDestroy(component);
                        GameObject.Find("TutorialManager").GetComponent<TutorialManager>().addDestroy(component2);
                    }
                    // Shows the touch hint and plays its animation 0.2 seconds later.
                    if (this.nextTouch != null)
                    {
                        this.nextTouch.SetActive(true);
                        Animation animation = this.nextTouch.GetComponent<Animation>();
                        if (animation != null)
                        {
                            GameExtensions.InvokeDelayed(this, delegate
							{
								bool flag = animation.Play();
							}, 0.2f);
                        }
                    }
                }
                // The extra paths are scanned on every frame after the wait. The NGUILockButton
                // check stops a button from being wrapped twice.
                string[] add_btn_path = this.Add_btn_path;
                for (int i = 0; i < add_btn_path.Length; i++)
                {
                    string text = add_btn_path[i];
                    if (MainDataManager.lobby_type == MainDataManager.TW.C)
                    {
                        text = LayerPathUtil.getNewPath(text);
                    }
                    GameObject gameObject = RR.B(text);
                    if (gameObject != null && gameObject.GetComponent<NGUILockButton>() == null)
                    {
                        NGUILockButton component3 = gameObject.AddComponent<NGUILockButton>();
                        if (this.add_btn_next)
                        {
                            UIButtonMessage component4 = gameObject.AddComponent<UIButtonMessage>();
                            component4.target = GameObject.Find("TutorialManager");
                            component4.functionName = "NextTutorial";
                            GameObject.Find("TutorialManager").GetComponent<TutorialManager>().addDestroy(component4);
                        }
                    }
                }
            }
        }
        else if (this.deltaSum > this.waitTime && this.waitTime > 0f && !base.audio.isPlaying)
        {
            // With force_next the step advances only when waitTime is positive and has elapsed and
            // the AudioSource has stopped. With waitTime 0 it never advances this way.
            GameObject.Find("TutorialManager").SendMessage("NextTutorial");
        }
    }

    /// <summary>
    /// Clears the cached button so Update looks it up again, and makes it announce the next layer
    /// again.
    /// </summary>
    public void resetObj()
    {
        this.targetObj = null;
        this.reset = true;
    }
}
