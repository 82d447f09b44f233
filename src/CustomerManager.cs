using UnityEngine;

/// <summary>
/// Sends a new guest (GameManager's customer prefab) from the door to each free seat; the seat counts
/// as taken from then on, and the guest frees it again when leaving.
/// </summary>
public class CustomerManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		GameManager gm = GameManager.Instance;
		if (gm.HasAnySeatAvailable())
		{
			Seat seat = gm.GetFreeSeat();
			seat.m_IsOccupied = true;
			GameObject customer = Instantiate(gm.m_CustomerPrefab, gm.m_DoorExit.position, Quaternion.identity);
			customer.GetComponent<Customer>().GoToSeat(seat);
		}
	}
}
