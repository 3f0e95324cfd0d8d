/*
 * Steps between tutorial layers through this object's own NextLayer rather than through the
 * TutorialManager. Without force_next it finds the button at btn_path, locks it and routes its
 * click to NextLayer. With force_next it calls NextLayer once waitTime has passed and the audio
 * has stopped. NextLayer first finishes any typing text in child TutorialTypeWordControllers. So a
 * click during typing only completes the text, and a later click hides this layer, activates
 * nextTutoLayer and calls removeObj on the manager.
 */
using A;
using UnityEngine;

public class TutorialBasicNextController : MonoBehaviour
{
    public GameObject nextTutoLayer;

    public string btn_path = string.Empty;

    public float waitTime;

    public bool force_next;

    private GameObject targetObj;

    private bool reset;

    private float deltaSum;

    private void Start()
    {
    }

    private void Update()
    {
        if (this.reset)
        {
            this.reset = false;
            GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.nextTutoLayer);
        }
        // Unlike TutorialBasicController there is no wait before the lookup. It runs every frame
        // until the button is found.
        if (!this.force_next)
        {
            if (this.targetObj == null)
            {
                string path = this.btn_path;
                if (MainDataManager.lobby_type == MainDataManager.TW.C)
                {
                    path = LayerPathUtil.getNewPath(path);
                }
                this.targetObj = RR.B(path);
                if (this.targetObj != null && this.targetObj.GetComponent<NGUILockButton>() == null)
                {
                    NGUILockButton component = this.targetObj.AddComponent<NGUILockButton>();
                    UIButtonMessage component2 = this.targetObj.AddComponent<UIButtonMessage>();
                    // The click goes to this object's NextLayer, not to the TutorialManager.
                    component2.target = base.gameObject;
                    component2.functionName = "NextLayer";
                    GameObject.Find("TutorialManager").GetComponent<TutorialManager>().addDestroy(component);
                    GameObject.Find("TutorialManager").GetComponent<TutorialManager>().addDestroy(component2);
                }
            }
        }
        else
        {
            // deltaSum only accumulates in force_next mode. A waitTime of 0 never triggers
            // NextLayer.
            this.deltaSum += Time.deltaTime;
            if (this.deltaSum > this.waitTime && this.waitTime > 0f && !base.audio.isPlaying)
            {
                this.NextLayer();
            }
        }
    }

    private void NextLayer()
    {
        TutorialTypeWordController[] componentsInChildren = base.gameObject.GetComponentsInChildren<TutorialTypeWordController>();
        bool flag = false;
        TutorialTypeWordController[] array = componentsInChildren;
        for (int i = 0; i < array.Length; i++)
        {
            TutorialTypeWordController tutorialTypeWordController = array[i];
            if (tutorialTypeWordController.isTyping())
            {
                flag = true;
                tutorialTypeWordController.endTyping();
            }
        }
        // If anything was still typing, this call only finished the text, and the layer stays
        // until the next call.
        if (flag)
        {
            return;
        }
        GameObject.Find("TutorialManager").GetComponent<TutorialManager>().removeObj();
        base.gameObject.SetActive(false);
        this.nextTutoLayer.SetActive(true);
    }

    /// <summary>
    /// Clears the cached button so it is looked up again, and makes Update announce nextTutoLayer
    /// again.
    /// </summary>
    public void resetObj()
    {
        this.targetObj = null;
        this.reset = true;
    }
}
