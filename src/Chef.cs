using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Chef : Upgradeable
{
	private void Start()
	{
		this.m_FishContainer = base.GetComponent<Container>();
		if (this.m_Type == PlayerAssets.PROGRESS_FISH)
		{
			// A null target in CreateDelegate means OnReceive must be static.
			this.m_Receiver = typeof(ReceiverProgressFish).GetMethod("OnReceive").CreateDelegate(typeof(Receiver), null) as Receiver;
		}
		else if (this.m_Type == PlayerAssets.FISH_ENERGY)
		{
			this.m_Receiver = typeof(ReceiverFishEnergy).GetMethod("OnReceive").CreateDelegate(typeof(Receiver), null) as Receiver;
		}
	}

	private void Update()
	{
		if (!this.m_IsCooking && this.m_FishContainer.Count() > 0)
		{
			// Set before branching so later frames skip until coCook finishes.
			this.m_IsCooking = true;
			// Delegates to the same static method compare equal, so this tests which receiver
			// Start assigned.
			if (this.m_Receiver == new Receiver(ReceiverFishEnergy.OnReceive))
			{
				if (GameManager.Instance.m_Player.IsResourceFull(PlayerAssets.FISH_ENERGY))
				{
					// When energy is full the flag is cleared, so the next frame retries.
					this.m_IsCooking = false;
					return;
				}
				GameManager.Instance.m_Player.AddEnergy(1);
			}
			else if (this.m_Receiver == new Receiver(ReceiverProgressFish.OnReceive))
			{
				if (this.m_Prefab != null)
				{
					this.m_Prefab.GetComponent<Image>().color = Color.white;
					this.m_Prefab.SetActive(false);
				}
				DOTween.To(delegate(float x)
				{
					this.m_ProgressImage.fillAmount = x;
				}, 0f, 1f, Timing.MoveTime);
				base.Invoke("changeProgressColorAndVibrate", Timing.MoveTime + Timing.ProgressFeedbackTime);
			}
			// This also runs when neither receiver matched.
			base.StartCoroutine(this.coCook());
		}
	}

	private IEnumerator coCook()
	{
		yield return new WaitForSeconds(this.m_Speed);
		this.m_IsCooking = false;
		yield break;
	}

	private void changeProgressColorAndVibrate()
	{
		this.m_ProgressImage.color = Color.green;
		Handheld.Vibrate();
	}

	/// <summary>
	/// Where delivered items land: this chef's fish container.
	/// </summary>
	public Transform FishPosition(string tag)
	{
		return this.m_FishContainer.transform;
	}

	/// <summary>
	/// The next cooked item for a worker, from the top of the sushi container, or null.
	/// </summary>
	public Stackable PopBurger()
	{
		GameObject box = this.m_SushiContainer.Pop();
		return box != null ? box.GetComponent<Stackable>() : null;
	}

	/// <summary>
	/// A worker may bring more while this chef holds from min to max items.
	/// </summary>
	public bool IsTimeToFire(int min, int max)
	{
		int count = this.m_FishContainer.Count();
		return count >= min && count <= max;
	}

	// The grill fire: full while a worker goes to fetch, the worker's own once it comes to this
	// chef, and free when the worker stops.
	public void FireFull()
	{
		this.m_IsFireFull = true;
	}

	public void FireMineNow()
	{
		this.m_IsFireMine = true;
	}

	public void FireFree()
	{
		this.m_IsFireFull = false;
		this.m_IsFireMine = false;
	}

	public override void OnLevelUp()
	{
		base.OnLevelUp();
		// Each level halves the wait, for example 4s, then 2s, then 1s.
		this.m_Speed /= 2f;
	}

	public Chef()
	{
	}

	public Animator m_Animator;

	public Container m_FishContainer;

	public Container m_SushiContainer;

	public Receiver m_Receiver;

	public PlayerAssets m_Type;

	public float m_Speed;

	private float tick;

	private bool m_IsCooking;

	public Image m_ProgressImage;

	public GameObject m_Prefab;

	public Vector3 m_AltPosition;

	public bool m_IsFireFull;

	public bool m_IsFireMine;
}
