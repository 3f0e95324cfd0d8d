using A;
using UnityEngine;
public sealed class RoomWaitComponent : MonoBehaviour
{
	public RoomWaitTeamComponent[] teams;
	public GameObject start;
}
