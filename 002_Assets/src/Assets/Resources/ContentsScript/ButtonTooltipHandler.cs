/*
 * Shows a tooltip once a press has been held for delay seconds, and hides it on release. In Awake,
 * a handler whose parent has no handler gets a child copy 10 units further along z, with a
 * matching box collider; the child finds this handler as parentTooltip and forwards its presses to
 * it. counter works as a generation number that cancels stale waits.
 */
using System.Collections;
using UnityEngine;

public class ButtonTooltipHandler : MonoBehaviour
{
    public delegate void QO();

    private ButtonTooltipHandler parentTooltip;
    public GameObject tooltip;
    public float delay;
    private int counter;
    internal event QO onMouseOver;

    private void Awake()
    {
        if (transform.parent == null)
            return;

        parentTooltip = transform.parent.GetComponent<ButtonTooltipHandler>();
        if (parentTooltip != null)
            return;

        var go = new GameObject("_");
        go.transform.parent = transform;
        go.isStatic = true;
        go.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 10);
        go.transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
        var subTooltip = go.AddComponent<ButtonTooltipHandler>();

        var bb = transform.GetComponent<BoxCollider>();
        if (bb != null)
        {
            var sbb = go.AddComponent<BoxCollider>();
            sbb.size = bb.size;
            sbb.center = bb.center;
            sbb.isTrigger = bb.isTrigger;
            sbb.gameObject.layer = bb.gameObject.layer;
        }
    }

    /// <summary>
    /// For example, a press sets counter to 4 and waits with 4; a release makes it 5, so the loop
    /// ends without showing the tooltip or raising onMouseOver.
    /// </summary>
    private IEnumerator SetActiveAfterTime(int count)
    {
        var old = Time.time;
        yield return null;
        while (count == counter)
        {
            if (Time.time - old >= delay)
            {
                if (tooltip != null && count == counter)
                {
                    if (onMouseOver != null)
                        onMouseOver();
                    tooltip.SetActive(true);
                }
                yield break;
            }
            yield return null;
        }
    }

    private void OnPress(bool isPressed)
    {
        if (parentTooltip != null)
        {
            parentTooltip.OnPress(isPressed);
            return;
        }
        if (isPressed)
        {
            counter++;
            StartCoroutine(SetActiveAfterTime(counter));
        }
        else
        {
            counter++;
            tooltip.SetActive(false);
        }
    }
}
