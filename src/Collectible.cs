/*
 * Plays a one-time collect effect: the item's image is reset and reparented under the player's fly
 * zone, a click sound plays, and the item flies to a fixed point while shrinking.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Collectible : MonoBehaviour
{
	private void Start()
	{
	}

	public void OnCollect()
	{
		// Repeat calls return here, so the tweens and sound start only once.
		if (this.m_IsCollected)
		{
			return;
		}
		this.m_IsCollected = true;
		Image image;
		if (base.TryGetComponent<Image>(out image))
		{
			image.CancelInvoke("coEnableBtn");
			image.DOKill(false);
			image.color = Color.white;
			image.transform.parent = GameManager.Instance.m_Player.m_FlyZoneTrans;
			base.transform.localScale = Vector3.one;
		}
		MusicManager.Instance.Play("ClickFeedback", false);
		base.transform.DOMove(new Vector3(0.6f, 0.5f, 30f), 0.5f, false).SetEase(Ease.InBack);
		base.transform.DOScale(0.1f, 0.5f);
	}

	private bool m_IsCollected;
}
