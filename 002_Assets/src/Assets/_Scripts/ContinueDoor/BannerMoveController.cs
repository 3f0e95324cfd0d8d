/*
 * Slides a horizontal banner strip one 400-unit page at a time. It moves automatically every 4
 * seconds while no drag is held, and it also follows drag gestures. setPosition records a start
 * point, an end point and a start time. Update then moves the strip linearly between them and
 * calls resetGrid when it arrives. The item count d_cnt is set by setCount or setChild, and a
 * count of exactly 1 turns off both the timer and dragging.
 */
using UnityEngine;

public partial class BannerMoveController : MonoBehaviour
{
	int d_cnt;
	float default_interval = 1.0f;
	float interval = 1.0f;

	float now_pt;
	float grid_pt;

	float t;
	bool is_move;
	float fTime;
	float gap;

	bool drag;
	Vector3 lastMousePosition;

	float st_pt;
	float en_pt;

	int dd = 1;

	void Update()
	{
		if (d_cnt == 1)
			return;

		t += Time.deltaTime;
		// The timer keeps running during a drag, but it only resets and pages once the drag has
		// ended.
		if (t > 4.0f)
		{
			if(!drag)
			{
				t = 0;
				movemove();
			}
		}

		if (is_move)
		{			
			if (Time.time - fTime < interval)
			{
				// Movement is linear in time. Halfway through a 1-second move with gap -400, d is
				// -200.
				float d = ((Time.time - fTime) / interval) * gap;
				gameObject.transform.localPosition = new Vector3(st_pt + d,
						gameObject.transform.localPosition.y,
						gameObject.transform.localPosition.z);
			}
			else
			{
				// Once the time runs out, the strip snaps exactly to en_pt so no rounding drift
				// builds up.
				gameObject.transform.localPosition = new Vector3(en_pt,
						gameObject.transform.localPosition.y,
						gameObject.transform.localPosition.z);
				is_move = false;
				resetGrid();
			}
		}
	}

	void setCount(int c)
	{
		d_cnt = c;
	}

	void setChild(System.Collections.Generic.List<GameObject> list)
	{
		d_cnt = list.Count;
	}

	void movemove()
	{
		if (d_cnt == 1)
			return;

		// A positive dd pages left by 400 and calls reposition with that direction.
		if(dd > 0)
		{
			setPosition(gameObject.transform.localPosition.x - 400);
			reposition(dd);
		}
		else
		{
			setPosition(gameObject.transform.localPosition.x + 400);
			reposition(dd);			
		}
	}

	void dragStart()
	{
		if (d_cnt == 1)
			return;

		// A move still in progress finishes at once, so the drag measures from a page boundary.
		if(is_move)
		{
			gameObject.transform.localPosition = new Vector3(en_pt,
						gameObject.transform.localPosition.y,
						gameObject.transform.localPosition.z);
			is_move = false;
		}

		drag = true;
		lastMousePosition = Input.mousePosition;
		grid_pt = gameObject.transform.localPosition.x;

	}

	void dragEnd()
	{
		if (d_cnt == 1)
			return;

		if(!drag)
			return;

		drag = false;
		t = 0;

		Vector3 d = Input.mousePosition - lastMousePosition;
		
		// A 100-pixel threshold applies. A drag of -150 goes to the next page, +150 goes to the
		// previous one, and anything smaller springs back to grid_pt.
		if(d.x < -100)
		{
			setPosition(grid_pt - 400);
			reposition(1);
		}
		else if(d.x > 100)
		{
			setPosition(grid_pt + 400);
			reposition(-1);
		}
		else
		{
			setPosition(grid_pt);
		}
	}

	void dragMove()
	{
		if (d_cnt == 1)
			return;

		Vector3 d = Input.mousePosition - lastMousePosition;
		// At 380 pixels the drag finishes itself, as if released.
		if (Mathf.Abs(d.x) >= 380)
		{
			dragEnd();
		}
		else
		{		
			float v = grid_pt + d.x;
			setPosition2(v);
		}
	}

	void setPosition(float c_p)
	{
		t = 0;
		fTime = Time.time;

		is_move = true;
		float st = gameObject.transform.localPosition.x;
		gap = c_p - st;
		st_pt = st;
		en_pt = c_p;
	
		// Duration scales with distance: 400 units take 1 s, and -200 takes 0.5 s after the sign
		// flip. A zero gap gives 0 s, so the next Update snaps at once.
		interval = default_interval * (gap / 400f);
		if (interval < 0)
		{
			interval *= -1;
		}
	}

	void setPosition2(float c_p)
	{
		gameObject.transform.localPosition = new Vector3 (c_p,
						gameObject.transform.localPosition.y,
						gameObject.transform.localPosition.z);
	}

	/// <summary>
	/// Orders transforms by ascending local x.
	/// </summary>
	static int byd(Transform a, Transform b)
	{
		Vector3 a_v = a.localPosition;

		return a_v.x.CompareTo(b.localPosition.x);
	}
}
