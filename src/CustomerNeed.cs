/*
 * Holds a guest's order list and draws it on the order canvas of that guest's seat. Refresh works
 * on a row found by child position (child 1 of the canvas, then its child 0), whose first two
 * children are a text and an icon used as templates. It sizes the row, removes earlier copies,
 * clones one text and icon pair for each further order, and then fills in quantities and sprites
 * by child index. The panel is hidden once every order's quantity has reached zero or below.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomerNeed : MonoBehaviour 
{
    public List<Order> m_OrderList = new List<Order>();
    float tick = 1f;

    public Text m_Text;
    public Image m_IconImage;

    void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}

    public bool IsFullfilled()
    {
        // An empty order list counts as fulfilled.
        bool f = true;
        foreach (var order in m_OrderList)
        {
            if (order.m_Quantity > 0)
            {
                f = false;
                break;
            }
        }

        return f;
    }

    public void Refresh()
    {
        var seat = gameObject.GetComponent<Customer>().m_Seat;
        if (seat != null)
        {
            Canvas cv = seat.m_OrderCanvas.GetComponent<Canvas>();

            // The row is 90 units wide per order, matching the entry spacing below.
            cv.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(90f * m_OrderList.Count, 90);

            m_Text = cv.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<Text>();
            m_IconImage = cv.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.GetComponent<Image>();

            const float interval = 90f; 
            // This centers the entries at 90-unit spacing; with 3 orders startPos is -90, and entry
            // i lands at -90 + 90 * i.
            float startPos = -((m_OrderList.Count - 1) * interval) * 0.5f;

            m_Text.GetComponent<Transform>().localPosition = new Vector3(startPos, 50f, 0f);
            m_IconImage.GetComponent<Transform>().localPosition = new Vector3(startPos, -50f, 0f);

            // The copies of an earlier Refresh leave the row, so only the first text and icon stay.
            Transform row = m_Text.transform.parent;
            while (row.childCount > 2)
            {
                GameObject old = row.GetChild(2).gameObject;
                // Unparenting first drops the child count at once, because Destroy waits until the
                // end of the frame and the loop would never end.
                old.transform.SetParent(null);
                Destroy(old);
            }

            // Each clone is added as the last child, text first and then icon, which gives the 2i
            // and 2i + 1 order used below.
            for (int i = 1; i < m_OrderList.Count; i++)
            {
                Text ex_text = Instantiate(m_Text); 
                Image ex_image = Instantiate(m_IconImage);

                ex_text.transform.SetParent(m_Text.transform.parent);
                ex_image.transform.SetParent(m_IconImage.transform.parent);

                Vector2 newVec = new Vector2(startPos + interval * i, 0f);
                ex_text.GetComponent<Transform>().localPosition = newVec + new Vector2(0f, 50f);
                ex_image.GetComponent<Transform>().localPosition = newVec + new Vector2(0f, -50f);
            }

            // The row holds each order's text and icon in turn: order i's text at 2i, its icon at 2i + 1.
            for (int i = 0; i < m_OrderList.Count; i++)
            {
				var temp = cv.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.transform;

                Text text = temp.GetChild(2 * i).gameObject.GetComponent<Text>();
                text.text = "" + m_OrderList[i].m_Quantity;

                Image image = temp.GetChild(2 * i + 1).gameObject.GetComponent<Image>();
                Sprite spt = GameManager.Instance.m_AssetsIconSprite[(int)m_OrderList[i].m_Type];
                image.sprite = spt;
                // Scales the icon so the sprite's width comes out at about 60 units whatever its
                // native size.
                image.gameObject.transform.localScale = new Vector3(60f, 60f, 60f) / spt.bounds.size.x;
            }


            // When every quantity is zero or below, the whole order panel is hidden.
            cv.transform.GetChild(1).gameObject.SetActive(!IsFullfilled());
        }
    }

    public void AddOrder(Order order)
    {
        m_OrderList.Add(order);
    }
}
