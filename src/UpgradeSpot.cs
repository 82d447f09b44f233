/*
 * Gates an object behind a quest requirement. On enable it unlocks at once if any GameManager's
 * player is past the required quest, or at it with enough core. Otherwise its button bobs and
 * spins until a Player enters the trigger from the allowed side with the requirement met. Unlock
 * saves progress, runs the optional event and swaps the button for the object.
 */
using UnityEngine;

public class UpgradeSpot : MonoBehaviour
{
	// Fields
	public Requirement m_Requirement;
	private bool m_IsUnlocked;
	public GameObject m_ObjectToUnlock;
	public Transform m_PlayerPosition;
	public EventUpgrade m_Event;
	public Transform m_Button;
	private Vector3 m_OriginalPos;

	// Methods

	private void Start()
	{
		this.m_OriginalPos = this.m_Button.localPosition;
		if (this.m_Requirement.m_Amount > 0 && !GameManager.IsObjectiveDone(this.m_Requirement.m_Quest, this.m_Requirement.m_Chef))
		{
			this.m_IsUnlocked = false;
		}
	}

	private void OnEnable()
	{
		foreach (GameManager current in FindObjectsOfType<GameManager>())
		{
			if (current.m_PlayerModel.currentLevel > this.m_Requirement.m_Quest || (current.m_PlayerModel.currentLevel == this.m_Requirement.m_Quest && current.m_PlayerModel.core >= this.m_Requirement.m_Amount))
			{
				this.Unlock();
			}
		}
		if (this.m_IsUnlocked)
		{
			this.m_ObjectToUnlock.SetActive(true);
			base.gameObject.SetActive(false);
		}
		// Each enable replaces m_PlayerPosition with one of its children, so a second enable
		// descends one level further.
		if (this.m_Requirement.m_PlayerPos == 131)
		{
			this.m_PlayerPosition = this.m_PlayerPosition.GetChild(0);
		}
		else if (this.m_Requirement.m_PlayerPos == 132)
		{
			this.m_PlayerPosition = this.m_PlayerPosition.GetChild(1);
		}
	}

	private void Update()
	{
		if (!this.m_IsUnlocked)
		{
			// Bobs 0.2 above and below the cached height with a period of about 2 seconds, while
			// spinning 60 degrees a second.
			this.m_Button.localPosition = new Vector3(this.m_Button.localPosition.x, this.m_OriginalPos.y + Mathf.Sin(Time.time * 3.14f) * 0.2f, this.m_Button.localPosition.z);
			this.m_Button.Rotate(0.0f, 60.0f * Time.deltaTime, 0.0f);
		}
	}

	public void Unlock()
	{
		// Repeat calls, such as one per GameManager in OnEnable, do nothing after the first.
		if (this.m_IsUnlocked)
		{
			return;
		}
		this.m_IsUnlocked = true;
		foreach (GameManager current in FindObjectsOfType<GameManager>())
		{
			current.m_PlayerModel.Save();
		}
		if (this.m_Event != null)
		{
			this.m_Event.Perform();
		}
		this.m_ObjectToUnlock.SetActive(true);
		if (this.m_Button != null)
		{
			this.m_Button.gameObject.SetActive(false);
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		if (!other.gameObject.CompareTag("Player"))
		{
			return;
		}
		if (this.m_Requirement.m_PlayerPos == 131 && other.transform.position.x > GameManager.GetMyChef().m_AltPosition.x + 1f)
		{
			return;
		}
		if (this.m_Requirement.m_PlayerPos == 132 && other.transform.position.x < GameManager.GetMyChef().m_AltPosition.x - 1f)
		{
			return;
		}
		// An amount of 0 unlocks on any entry, a positive amount needs the objective done, and a
		// negative amount never unlocks here.
		if (this.m_Requirement.m_Amount > 0 && GameManager.IsObjectiveDone(this.m_Requirement.m_Quest, this.m_Requirement.m_Chef))
		{
			this.Unlock();
			return;
		}
		if (this.m_Requirement.m_Amount == 0)
		{
			this.Unlock();
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (!other.gameObject.CompareTag("Player"))
		{
			return;
		}
		other.gameObject.transform.GetChild(1).position = Vector3.zero;
	}
}
