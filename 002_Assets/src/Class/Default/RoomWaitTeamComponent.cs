using UnityEngine;
public class RoomWaitTeamComponent : MonoBehaviour
{
	public GameObject joined;
	public GameObject waiting;
}
