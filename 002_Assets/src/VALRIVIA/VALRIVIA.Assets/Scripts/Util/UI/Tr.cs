/*
 * Marks a table row object and stores a row height.
 */
using UnityEngine;

public class Tr : MonoBehaviour
{
	public int height;
}
