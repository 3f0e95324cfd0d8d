/*
 * Destroys its GameObject after LifeTime ± Variation seconds, or right away when disabled.
 */
using UnityEngine;

public class Self_destroy : MonoBehaviour
{
	public float LifeTime;

	public float Variation;

	private void Start()
	{
		Destroy(base.gameObject, Random.Range(this.LifeTime - this.Variation, this.LifeTime + this.Variation));
	}

	private void OnDisable()
	{
		Destroy(base.gameObject);
	}
}
