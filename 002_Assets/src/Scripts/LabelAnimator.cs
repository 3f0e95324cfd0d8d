/*
 * Gives a UILabel on the same object a short pop. For the POP type, Animate enlarges the label's x
 * and y scale by textPopSize. After interval seconds of accumulated frame time, Update calls
 * onFinish, which restores the scale.
 */
using UnityEngine;

public class LabelAnimator : MonoBehaviour {
    UILabel targetLabel = null;
    public float interval = 0.6f;
    public float textPopSize = 4.5f;
    bool isAnimated = false;

    public enum ANIMTYPE { POP = 0 };

    public ANIMTYPE animationType;

    float time;

    Vector3 defaultScale;


    public delegate void EVENT();
     public EVENT onFinish;

    void Start()
    {
        Init();
    }

    void Update()
    {
        if (isAnimated)
        {
            this.time += Time.deltaTime / 1f;
            // isAnimated stays true afterwards, so onFinish runs again on each later frame; it
            // only reassigns the scale, so the repeats change nothing.
            if (this.time > interval)
            {
                onFinish();
            }

        }
    }

    void Init()
    {
        // The first call caches the starting scale, and every pop returns to it.
        if (targetLabel == null)
        {
            targetLabel = this.GetComponent<UILabel>();
            this.defaultScale = targetLabel.transform.localScale;
        }
    }


    public void Animate()
    {
        switch (animationType)
        {
            case ANIMTYPE.POP:
                this.Popping();
            break;
        }
 
    }

    public void Popping()
    {
        Init();

        isAnimated = true;
        onFinish = this.Popping_Finish;
        this.time = 0f;

        // Starting from the cached scale keeps a pop during a pop from growing further: scale
        // (1,1,1) with size 4.5 becomes (5.5,5.5,1).
        targetLabel.transform.localScale = defaultScale;
        targetLabel.transform.localScale += new Vector3(textPopSize, textPopSize);
    }

    void Popping_Finish()
    {
        targetLabel.transform.localScale = defaultScale;
    }
}
