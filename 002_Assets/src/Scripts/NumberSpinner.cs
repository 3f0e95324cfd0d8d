/*
 * Shows an integer on a UILabel and can count it from one number to another over interval seconds.
 * value holds where a count starts, lastValue the target and displayValue the number shown. Update
 * moves the shown number linearly toward the target and snaps to it when time runs out or it
 * overshoots. With dpMax above 0 numbers wrap below dpMax, changes spawn the effector prefab, and
 * reaching the target during a count can trigger a LabelAnimator.
 */
using UnityEngine;

using System;

using Random = UnityEngine.Random;

public class NumberSpinner : MonoBehaviour {
    public int value = 0;
    public float interval = 1f;
    public UILabel label = null;
    public string postFix = string.Empty;
    public string preFix = string.Empty;
    public string formatter = string.Empty;
    public int dpMax = 0;
    public GameObject effector = null;
    public GameObject effectorParent = null;
    public int effectStep = 0;

    int lastValue = 0;
    int displayValue = 0;

    int diff = 0;
    int diffSign = 0;
    int prevEffectValue = 0;

    float startTime;
    float changedValue;
    bool isDirective = false;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // value equals lastValue whenever no count is running.
        if (value == lastValue)
            return;

        // Snaps if the shown number has already passed the target in the count's direction;
        // diffSign is 0 outside a count.
        if ((lastValue - displayValue) * diffSign < 0)
        {
            SetValueNow(lastValue);
            return;
        }

        if (Time.time - startTime < interval)
        {
            // 변경량 계산
            changedValue = ((Time.time - startTime) / interval * diff); 
            displayValue = value + (int)changedValue;


            // Once both the shown number and the target reach dpMax, start, target and shown
            // number drop together. With dpMax 100, counting 80 to 130 and showing 105, the
            // display becomes 5 and the target 30.
            if ((dpMax > 0) && (displayValue >= dpMax) && (lastValue >= dpMax))
            {
                displayValue -= dpMax;
                lastValue -= dpMax;
                value -= dpMax;
            }
        }
        else
        {
            SetValueNow(lastValue);
            return;
        }

        SetDisplayValue(displayValue);
    }


    /// <summary>
    /// Clears the count state; with isDirective false, SetDisplayValue will not trigger the
    /// LabelAnimator.
    /// </summary>
    public void SetBase()
    {
        if (label == null)
            label = GetComponent<UILabel>();

        diff = 0;
        diffSign = 0;
        changedValue = 0;

        isDirective = false;
    }


    /// <summary>
    /// Spawns an effect if the number differs from the one recorded at the last effect, then shows
    /// targetValue and ends any count.
    /// </summary>
    public void SetValueNow(int targetValue)
    {
        OnDisplayValueChanged(targetValue);
        OnLastValueChanged(targetValue);
    }
    

    public void OnLastValueChanged(int targetValue)
    {
        this.SetBase();

        // Recursion subtracts dpMax until the value is below it, so 250 with dpMax 100 shows 50;
        // with dpMax 0 the value is kept.
        if (targetValue >= dpMax)
        {
            if (dpMax > 0)
            {
                targetValue -= dpMax;
                OnLastValueChanged(targetValue);
                return;
            }
        }

        lastValue = targetValue;
        value = targetValue;
        displayValue = targetValue;
        // Setting all four equal stops Update, and the next effect then needs a different number.
        prevEffectValue = targetValue;

        SetDisplayValue(targetValue);
    }

    #region  Advanced Interpolation ( Show, show, show!)

    public void BeInterpolatedTo(int targetValue)
    {
        // Compared with value, the start of any running count, not with the number on screen; a
        // call during a count restarts from that start.
        if (this.value == targetValue)
            return;

        this.SetBase();

        lastValue = targetValue;
        prevEffectValue = this.value;

        this.diff = lastValue - this.value;
        // Never 0 here, since equal values returned above.
        this.diffSign = (this.diff > 0) ? 1 : -1;

        startTime = Time.time;
        changedValue = 0f;
        isDirective = true;
    }

    void SetDisplayValue(int targetValue)
    {
        OnDisplayValueChanged(targetValue);

        string buffer = targetValue.ToString();

        if (!string.IsNullOrEmpty(formatter))
        {
            // formatter is a composite format string applied to the int; "{0:D3}" shows 7 as 007.
            buffer = string.Format(formatter, targetValue);
        }

        label.text = preFix + buffer + postFix;

        // SetValueNow clears isDirective through SetBase before showing, so the snap at the end of
        // a count does not animate.
        if ((lastValue == targetValue) && isDirective)
        {
            if (this.GetComponent<LabelAnimator>())
                this.GetComponent<LabelAnimator>().Animate();
        }
    }
    #endregion


    void OnDisplayValueChanged(int newValue)
    {
        if (effector != null)
        {
            if (newValue - prevEffectValue != 0)
            {
                // Records the displayValue field, which during a count is the number being shown.
                prevEffectValue = displayValue;
                GameObject obj = (GameObject)Instantiate(effector);
                if (effectorParent != null)
                {
                    obj.transform.parent = effectorParent.transform;
                }

                // Parented to effectorParent when one is set, and placed at local z -10.
                obj.transform.localPosition = new Vector3(0, 0, -10f);
            }

        }
    }

    // 장비와 아이템 (items): 아이템 정보 팝업이 능력치를 놓는 이름 (SetValueNow 의 다른 형태)
    public void SetValue(float targetValue)
    {
        // The cast truncates toward zero: 3.9 becomes 3 and -3.9 becomes -3.
        SetValueNow((int)targetValue);
    }
}
