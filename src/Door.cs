/*
 * Swings two door leaves toward open rotations while the player is inside the trigger and toward
 * closed rotations otherwise. Each frame it lerps both leaves 10 × deltaTime of the remaining way,
 * so they slow as they approach, and it stops moving them once the left leaf is within 1 degree of
 * its target. Only the left leaf's angle is checked, on the basis that both leaves move in step.
 */
using UnityEngine;

public class Door : MonoBehaviour {

    public GameObject DLeft;
    public GameObject DRight;

    bool m_IsPlayerOn = false;
    bool m_IsWorkerOn = false;

    Quaternion rotCloseA;
    Quaternion rotCloseB;

    Quaternion rotOpenA;
    Quaternion rotOpenB;

    bool m_IsOpen;

	void Start () 
    {
        // The closed leaves face ±90 degrees, and the open ones sit at 210 and 150, so each leaf
        // turns 120 degrees.
        rotCloseA = Quaternion.Euler(0f, 90f, 0f);
        rotCloseB = Quaternion.Euler(0f, -90f, 0f);

        rotOpenA = Quaternion.Euler(0f, 180f + 30f, 0f);
        rotOpenB = Quaternion.Euler(0f, 180f + -30f, 0f);
	}
        	
	void Update () 
    {
        if (m_IsPlayerOn)
        {
            // A door that was closing when the player came back opens again from where it stands.
            if (!m_IsOpen || Quaternion.Angle(DLeft.transform.rotation, rotOpenA) > 1f)
            {
                // At 60 frames per second this covers about a sixth of the remaining angle per
                // frame.
                DLeft.transform.rotation = Quaternion.Lerp(DLeft.transform.rotation, rotOpenA, 10f * Time.deltaTime);
                DRight.transform.rotation = Quaternion.Lerp(DRight.transform.rotation, rotOpenB, 10f * Time.deltaTime);

                if (Quaternion.Angle(DLeft.transform.rotation, rotOpenA) <= 1f)
                {
                    m_IsOpen = true;
                }
            }
        }
        else
        {
            // A door left before it opened fully closes from where it stands.
            if (m_IsOpen || Quaternion.Angle(DLeft.transform.rotation, rotCloseA) > 1f)
            {
                DLeft.transform.rotation = Quaternion.Lerp(DLeft.transform.rotation, rotCloseA, 10f * Time.deltaTime);
                DRight.transform.rotation = Quaternion.Lerp(DRight.transform.rotation, rotCloseB, 10f * Time.deltaTime);

                if (Quaternion.Angle(DLeft.transform.rotation, rotCloseA) <= 1f)
                {
                    m_IsOpen = false;
                }
            }
        }
	}

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            m_IsPlayerOn = true;
        }

        if (other.tag == "Customer")
        {
            m_IsWorkerOn = true;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            m_IsPlayerOn = false;
        }

        if (other.tag == "Customer")
        {
            m_IsWorkerOn = false;
        }
    }
}
