/*
 * Holds the prefab that CN spawns where this reward is absorbed.
 */
using UnityEngine;

public class RewardExplosion : MonoBehaviour
{
	public GameObject prefab;
}
