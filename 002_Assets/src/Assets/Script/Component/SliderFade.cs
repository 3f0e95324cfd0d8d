/*
 * Moves a UISlider's value toward a target so that each change takes interval seconds; it can wrap
 * values across 0 and 1 so the bar rolls over.
 */
using UnityEngine;

public class SliderFade : MonoBehaviour
{
	public float current = 1f;

	public float interval = 0.5f;

	private float target;

	private float delta;

	private UISlider slider;

	public bool oneIsZero;

	private float speed;

	public void B(float value)
	{
		if (target == value)
		{
			return;
		}

		var num = current - value;
		delta = num;

		// The sign is reversed because Update subtracts: current 0.2, value 0.8, interval 0.5
		// gives speed -1.2, which raises current by 1.2 per second.
		var newSpeed = num / this.interval;
		speed = newSpeed;

		target = value;
	}

	//  absolute
	public void C(float value)
	{
		// Jumps at once with no animation.
		this.EnsureSlider();
		this.current = value;
		this.target = value;
		this.slider.sliderValue = value;
	}

	private void EnsureSlider()
	{
		if (this.slider == null)
		{
			this.slider = base.GetComponent<UISlider>();
			this.target = this.slider.sliderValue;
		}
	}

	private void Start ()
	{
		this.EnsureSlider();
	}
	
	private void Update ()
	{
		this.EnsureSlider();

        if (current == target)
			return;

		var step = this.speed * Time.deltaTime;
		current -= step;
		if (float.IsNaN(current))
			return;


		slider.sliderValue = current;
		// A positive product means current has passed target, so it snaps to target.
		float num = (target - current) * speed;
		if (num > 0f)
		{
			current = target;
			this.slider.sliderValue = current;

			if (oneIsZero)
			{
				if (current == 1f)
				{
					--current;
					--target;
					this.slider.sliderValue = 0f;
				}
			}
		}
		else
		{
			if (oneIsZero)
			{
				if (current >= 1f)
				{
					--current;
					--target;
				}
				if (current < 0f)
				{
					++current;
					++target;
				}
			}
			else
			{
				if (current > 1f)
				{
					--current;
					--target;
				}
				if (current < 0f)
				{
					++current;
					++target;
				}
			}
		}
	}
}
