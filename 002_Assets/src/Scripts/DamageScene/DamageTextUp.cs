using UnityEngine;

public class DamageTextUp : MonoBehaviour
{
	public float speed = 1f;
	public float time = 1f;
	float prev = 0;


	// Use this for initialization
	void Start()
	{
		prev = Time.time;
	}
	
	// Update is called once per frame
	void Update()
	{
		// Rises at speed units per second and is destroyed once time seconds pass after Start.
		if (Time.time - prev > time)
		{
			Destroy(gameObject);
			return;
		}

		transform.Translate(Vector3.up * (speed * Time.deltaTime));
	}
}
