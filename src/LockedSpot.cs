/*
 * Pay-to-unlock pad: when the player walks in with enough money, the price is taken, the player is
 * snapped to a set position and the button sinks. When that tween ends, Unlock raises the unlocked
 * event once, hides the blocking object and rebuilds the navmesh. Leaving the trigger moves the
 * button back to its rest position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LockedSpot : MonoBehaviour {

    public Requirement m_Requirement;
    /// <summary>
    /// Guards Unlock so the event fires only once.
    /// </summary>
    bool m_IsUnlocked = false;
    // Set once the price is paid, so a player who comes back during the button tween pays once.
    bool m_IsPaid = false;

    public GameObject m_ObjectToUnlock;
    public Transform m_PlayerPosition;
	public EventUnlocked m_Event;

    public Transform m_Button;

    Vector3 m_OriginalPos;

	// Use this for initialization
	void Start () {
        // Rest position read at Start and used by OnTriggerExit.
        m_OriginalPos = m_Button.position;
    }

	// Update is called once per frame
	void Update () {
		
	}

    public void Unlock()
    {
        if(!m_IsUnlocked)
        {
            m_IsUnlocked = true;
			// The event goes out before the blocking object is hidden; GameManager.OnUnlocked is
			// one listener.
			EventManager.TriggerEvent (EventUnlocked.EVENT_NAME, m_Event);
            if (m_ObjectToUnlock != null)
            {
                m_ObjectToUnlock.SetActive(false);
                StartCoroutine(coRefreshNavmeshObstacle());
            }
        }
    }

    IEnumerator coRefreshNavmeshObstacle()
    {
        // After 0.1 s, all navmesh data is dropped and rebuilt from the first Surface found, so
        // agents can path where the hidden object stood.
        yield return new WaitForSeconds(0.1f);
        UnityEngine.AI.NavMesh.RemoveAllNavMeshData();

        Surface srf = GameObject.FindObjectOfType<Surface>();
        srf.BuildNavMesh();
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if(!m_IsUnlocked && !m_IsPaid)
            {
                // The test is >=, so an exact amount is enough: money 100 and a price of 100
                // leaves 0.
                if (GameManager.Instance.m_Player.m_Money >= m_Requirement.money)
                {
                    if(m_PlayerPosition != null)
                    {
                        GameManager.Instance.m_Player.transform.position = m_PlayerPosition.position;
                    }

                    m_IsPaid = true;
                    GameManager.Instance.m_Player.m_Money -= m_Requirement.money;
                    GameManager.Instance.m_MainUI.refreshMoneyText();

                    Vector3 oldPos = m_Button.position;
                    // The button drops to y 0 and 0.3 back along z over 0.3 s; Unlock runs only
                    // when this tween completes.
                    LeanTween.move(m_Button.gameObject, new Vector3(oldPos.x, 0, oldPos.z - 0.3f), 0.3f).setEase(LeanTweenType.easeInSine).setOnComplete(() =>
                    {
                        Unlock();
                    });
                }
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {
        // Any collider leaving, not only the player, sends the button back.
        LeanTween.move(m_Button.gameObject, m_OriginalPos, 0.1f).setEase(LeanTweenType.easeOutBack);
    }

}
