/*
 * Moves this object up and down while the pointer is dragged, keeping its local y between 0 and
 * top. A quick release lets it keep gliding at a slowing speed. Press arms the controller, and
 * Update polls three mouse buttons only while it is armed, turning held buttons into start, move
 * and end callbacks. Start and end record position and time so the release speed can be measured.
 * Click or a slow release disarms it.
 */
using UnityEngine;

public class DragController : MonoBehaviour {
	public float top;
	private bool[] isDragActive;
	private bool[] downInPreviousFrame;
	private bool pressed;
	
	private Vector3  touchPos = new Vector3 (0, 0, 0);
	private float yy;
	private float endYY;
	private float stTime;
	private float enTime;
	
	private bool drag = false;
	private float velocity;
	
	// Use this for initialization
	void Start () {
		isDragActive = new bool[3];
		downInPreviousFrame = new bool[3];
	}

	public void setDragTop(float top) {
		this.top = top;

		BoxCollider bc = gameObject.GetComponent<BoxCollider>();
		if (bc != null) {
			// The collider reaches from local y 0 down to -(top+500); for top 1500 the size is
			// 2000, centred at -1000.
			bc.center = new Vector3(bc.center.x, (top+500)/-2.0f, bc.center.z);
			bc.size = new Vector3(bc.size.x, top+500, bc.size.z);
		}
	}

	public void Press(bool press) 
	{
		// Only a true press arms dragging, so a release never clears pressed here; Click or the
		// end of a fling does.
		if(press)
			pressed = press;
	}
	public void Click(bool press) {
		pressed = false;
	}
	// Update is called once per frame
	void Update () {
		if(!pressed)
			return;

		
		for (int i = 0; i < isDragActive.Length; i++) {
            if (Input.GetMouseButton(i))
            {
                // A drag starts only on the second frame in a row that the button is held, so a
                // one-frame tap never reaches OnDraggingStart.
                if (downInPreviousFrame[i])
                {
                    if (isDragActive[i])
                        OnDragging(i);
                    else
                    {
                        isDragActive[i] = true;
                        OnDraggingStart(i);
                    }
                }
                downInPreviousFrame[i] = true;
			} else {
				if (isDragActive [i]) {
					isDragActive [i] = false;
					OnDraggingEnd (i);
				}
				downInPreviousFrame [i] = false;
			}
		}

		if (Mathf.Abs(velocity) > 0) {
			float move = Time.deltaTime*velocity;
			setTop (transform.localPosition.y + move);
			// Speed shrinks by a factor of 1 - 2·deltaTime each frame; at 60 fps that is about
			// 0.967 per frame.
			velocity = velocity*(1-Time.deltaTime*2);
			if (Mathf.Abs(velocity) == 0) {
				pressed = false;
			}
		}
	}

	public virtual void OnDraggingStart(int mouseButton) {
		touchPos = Input.mousePosition;
		yy = transform.localPosition.y;

		if (touchPos.x / Screen.width < 1.0f) {
			drag = true;
		} else {
			drag = false;
		}
	
		stTime = Time.time;
	}

    public virtual void OnDragging(int mouseButton)
    {
        if (!drag)
            return;

        Vector3 pos = Input.mousePosition;
        float qq = pos.y - touchPos.y;

		float pixY = ScreenUtil.gbs ();
		float rr = pixY / Screen.height;
		qq *= rr;
		setTop (yy + qq);
    }

    public virtual void OnDraggingEnd(int mouseButton)
    {
		if (!drag)
			return;
		
		drag = false;

		enTime = Time.time;
		endYY = transform.localPosition.y;

		float pixY = ScreenUtil.gbs ();
		float rr = pixY / Screen.height;
		// The local distance moved is scaled by the same pixel ratio and divided by the drag time;
		// only a result above 500 in size becomes a fling.
		float real = ((endYY-yy)*rr)/(enTime-stTime);
		if (Mathf.Abs(real) > 500f) {
			velocity = real;
		} else {
			velocity = 0f;
			pressed = false;
		}
    }

	private void setTop(float yyyy) {
		float gey = 0.0f;
		if (yyyy < 0.0f) {
			gey = 0.0f;
		} else {
			if(yyyy > top) {
				gey = top;
			} else {
				gey = yyyy;
			}
		}
		yyyy = gey;
		
		transform.localPosition = new Vector3(transform.localPosition.x, yyyy, transform.localPosition.z);
	}
}
