/*
 * Keeps a fixed width × depth × height grid of box objects that fills like a stack: Store puts
 * each box in the next slot and Pop takes the most recent one back. A single cursor (m_X, m_Y,
 * m_Z) marks the top occupied slot, and Step moves it one place forward or back. While a Worker
 * stands in the trigger, Update hands the top box to it every 0.06 seconds until the worker's
 * stack is full. After each change, the alert icon is shown when a collectable container has any
 * box or another container is full.
 */
using UnityEngine;
using DG.Tweening;

public class Container : MonoBehaviour 
{
    public int m_Width = 4;
    public int m_Depth = 2;
    public int m_Height = 2;

    public float m_BoxWidth = 0.6f;
    public float m_BoxDepth = 0.6f;
    public float m_BoxHeight = 0.1f;

    /// <summary>
    /// Cursor on the top occupied slot; it stays at (0, 0, 0) when the grid is empty.
    /// </summary>
    int m_X = 0;
    int m_Z = 0;
    int m_Y = 0;

    bool m_IsPlayerOn = false;
    bool m_IsWorkerOn = false;

    float tick = 0;

    /// <summary>
    /// Only one worker is tracked, the last one to enter the trigger.
    /// </summary>
    Worker m_Worker = null;
    GameObject[,,] m_Map;
    /// <summary>
    /// Holds 1 for an occupied slot and 0 for a free one, so counts and emptiness checks need no
    /// null tests on m_Map.
    /// </summary>
    int[,,] m_State;

    public bool m_IsCollectable;
    public GameObject m_FullIcon;

    // The grill that workers carry this container's items to, and the stock range a chef works in.
    public Container m_Grill;
    public int m_Min;
    public int m_Max;

	void Start () 
    {
        m_Map = new GameObject[m_Width, m_Depth, m_Height];
        m_State = new int[m_Width, m_Depth, m_Height];
        // Set before RefreshAlertIcon so the first icon state uses the full-container rule.
        m_IsCollectable = false;

        RefreshAlertIcon();
    }

    void Update() 
    {
        if (m_Worker && !m_Worker.IsStackFull())
        {
            if (tick <= 0 && m_X >= 0)
            {
                // When Pop returns null, tick stays at zero or below, so the grid is tried again
                // on the next frame.
                GameObject box = Pop(); 
                if (box)
                {
                    m_Worker.AddStackable(box);

                    tick = 0.06f;
                }
            }
            else
                tick -= Time.deltaTime;
        }
    }

    Vector3 GetBoxPosition(int x, int y, int z)
    {
        // The x index runs along negative x, the depth index along negative z and the layer index
        // upward; for example, slot (1, 0, 1) sits at (-0.6, 1.37, 0.45) with the default sizes.
        return new Vector3(-x * m_BoxWidth, z * m_BoxHeight + 1.27f, -y * m_BoxDepth + 0.45f);
    }

    public void AddBox(GameObject box, FlyingType fly, float time)
    {
        // Stops tweens still running on the box, so they do not fight the new move.
        box.transform.DOKill();
        Store(box);
        // Store has just made this container the parent, so this moves the box to the container's
        // local origin before the tween starts.
        box.transform.localPosition = box.transform.parent.InverseTransformPoint(transform.position);

        // The slot indices are copied now because later Store calls move the cursor before the
        // tweens finish.
        int xx = m_X;
        int yy = m_Y;
        int zz = m_Z;

        if (fly == FlyingType.STRAIGHT)
        {
            Sequence seq = DOTween.Sequence();

            seq.Append(box.transform.DOLocalMove(this.GetBoxPosition(xx, yy, zz), time)).OnUpdate(
                    () => 
                {
                    box.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                }); 
        }
        else
        if (fly == FlyingType.FLYING)
        {
            // The rise takes 30% of the time and the jump 70%; with time = 1 that is 0.3 s up and
            // 0.7 s across.
            float timeP1 = 0.3f * time;
            float timeP2 = 0.7f * time;

            Sequence seq = DOTween.Sequence();

            Vector3 targetPos = box.transform.position + new Vector3(0f, 3.0f, 0f);
            seq.Append(box.transform.DORotate(new Vector3(250f, 0f, 0f), timeP1));
            seq.Join(box.transform.DOMove(targetPos, timeP1));

            // DOJump works in world space, so the slot's local position is converted with
            // TransformPoint.
            seq.Append(box.transform.DOJump(this.transform.TransformPoint(this.GetBoxPosition(xx, yy, zz)), 0.25f, 1, timeP2).OnComplete(
                () => 
                {
                    seq.Kill();
                }
            ));

            seq.Join(box.transform.DORotate(new Vector3(0f, 0f, 0f), timeP2));
        }
    }

    public void AddBoxNoAnim(GameObject box)
    {
        Store(box);
        box.transform.localPosition = this.GetBoxPosition(m_X, m_Y, m_Z);
        box.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Worker")
        {
            // A second worker entering replaces the first, and any worker leaving clears the
            // reference.
            m_Worker = other.GetComponent<Worker>();
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "Worker")
        {
            m_Worker = null;
        }
    }

    public bool HasFreeSlot()
    {
		return !IsFull();
    }

    public bool IsFull()
    {
        // The default 4 × 2 × 2 grid is full at 16 boxes.
        return Count() == m_Width * m_Depth * m_Height;
    }

	public bool IsEmpty()
    {
		// The slot (m_X, m_Y, m_Z) holds the top box, so it is empty only when nothing is stored.
		return m_State [m_X, m_Y, m_Z] == 0;
    }

    public bool HaveStock()
    {
        return !IsEmpty();
    }

    public int Count()
    {
        int count = 0;

        // Scans every slot, so the cost grows with the grid size.
        for (int x = 0; x < m_Width; x++)
        {
            for (int y = 0; y < m_Depth; y++)
            {
                for (int z = 0; z < m_Height; z++)
                {
                    if (m_State[x, y, z] != 0)
                    {
                        count++;
                    }
                }
            }
        }

        return count;
    }

    /// <summary>
    /// Takes the top box out of the grid, or returns null when it is empty.
    /// </summary>
    public GameObject Pop()
    {
		GameObject box = m_Map [m_X, m_Y, m_Z];
        m_Map[m_X, m_Y, m_Z] = null;
        m_State[m_X, m_Y, m_Z] = 0;
        // At slot (0, 0, 0) the cursor stays put, so popping an empty grid returns null and leaves
        // it unchanged.
        if (m_X + m_Y + m_Z > 0)
        {
            Step(-1);
        }
        RefreshAlertIcon();
        return box;
    }

    /// <summary>
    /// Puts a box in the slot above the top one, filling along x, then y, then up a layer.
    /// </summary>
    void Store(GameObject box)
    {
        // Advances only when the cursor slot is taken, so the first box in an empty grid goes into
        // (0, 0, 0).
        if (m_State[m_X, m_Y, m_Z] != 0)
        {
            Step(1);
        }
        box.transform.parent = transform;
        m_Map[m_X, m_Y, m_Z] = box;
        m_State[m_X, m_Y, m_Z] = 1;
        RefreshAlertIcon();
    }

    void Step(int slots)
    {
        // Flattens the cursor to one index, moves it and splits it again; with width 4 and depth
        // 2, (3, 1, 0) is 7, and one step forward gives 8, which is (0, 0, 1).
        int i = m_X + m_Width * (m_Y + m_Depth * m_Z) + slots;
        m_X = i % m_Width;
        m_Y = i / m_Width % m_Depth;
        m_Z = i / (m_Width * m_Depth);
    }

    private void RefreshAlertIcon()
    {
        if (m_IsCollectable)
            m_FullIcon.SetActive(!IsEmpty());
        else
            m_FullIcon.SetActive(IsFull());
    }
}
