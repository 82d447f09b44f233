/*
 * Turns one drag on the touch screen into a direction and a speed. The first touch fixes an anchor
 * and shows m_Front there. Once the thumb is more than 50 pixels from the anchor, m_Front hides
 * and each frame writes m_Delta, which GetSpeed and GetDirection read. Lifting every finger hides
 * m_Front and clears both flags.
 */
using UnityEngine;

public class UITouchPad : MonoBehaviour
{
	// Fields
	private bool m_IsTouching;
	private bool m_IsAiming;
	private Vector2 m_TouchStart;
	public RectTransform m_Front;
	public RectTransform m_Back;
	public Canvas m_MainCanvas;
	private float radius;
	private Vector2 m_Delta;

	// Methods

	private void Start()
	{
		this.radius = Screen.width * 0.15f;
		this.m_Front.gameObject.SetActive(false);
	}

	private void Update()
	{
		if (Input.touchCount > 0)
		{
			// Only one anchor is taken: once m_IsTouching is set, later touches are ignored until
			// all fingers lift.
			foreach (Touch touch in Input.touches)
			{
				if (this.m_IsTouching)
				{
					break;
				}
				
				// The first touch anywhere sets the anchor and shows the pad there.
				this.m_TouchStart = touch.position;
				this.m_IsTouching = true;
				this.Show();
			}
		}
		else if (this.m_IsTouching)
		{
			this.m_Front.gameObject.SetActive(false);
			this.m_IsTouching = false;
			this.m_IsAiming = false;
		}
		
		if (this.m_IsTouching)
		{
			Vector3 thumbPosition = Vector3.zero;
			// The thumb is the last touch in the array.
			foreach (Touch touch2 in Input.touches)
			{
				thumbPosition = touch2.position;
			}
			if (!this.m_IsAiming)
			{
				if (Vector2.Distance(this.m_TouchStart, thumbPosition) > 50.0f)
				{
					this.m_IsAiming = true;
					this.m_Front.gameObject.SetActive(false);
				}
			}
			if (this.m_IsAiming)
			{
				float delX = thumbPosition.x - this.m_TouchStart.x;
				float delY = thumbPosition.y - this.m_TouchStart.y;
				// Dividing by at least 50 keeps the length at most 1, pointing from the thumb back
				// to the anchor; 100 pixels right gives (-1, 0), and drifting back to 25 right
				// gives (-0.5, 0).
				float max = Mathf.Max(50.0f, Mathf.Sqrt((delX * delX) + (delY * delY)));
				Vector2 normalized2dPos = new Vector2((this.m_TouchStart.x - thumbPosition.x) / max, (this.m_TouchStart.y - thumbPosition.y) / max);
				this.m_Delta = normalized2dPos;
			}
		}
	}

	private void Show()
	{
		if (this.m_Front != null)
		{
			this.m_Front.anchoredPosition = this.ScreenPointToCanvasPoint(this.m_MainCanvas, this.m_TouchStart);
			this.m_Front.gameObject.SetActive(true);
		}
	}

	private void Hide()
	{
		this.m_Front.gameObject.SetActive(false);
	}

	private Vector2 ScreenPointToCanvasPoint(Canvas canvas, Vector3 p)
	{
		if (p.x > 200.0f && p.y < 120.0f)
		{
			this.Hide();
		}
		
		float screenY = Screen.height;
		float canvasY = canvas.GetComponent<RectTransform>().rect.height;
		float adaptedY = (screenY - canvasY) / 2.0f;
		return new Vector2(p.x, p.y + adaptedY);
	}

	public float GetSpeed()
	{
		return Vector2.Distance(this.m_Delta, Vector2.zero);
	}

	public Vector2 GetDirection()
	{
		return this.m_Delta;
	}
}
