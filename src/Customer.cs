/*
 * Runs one restaurant guest with a NavMeshAgent: GoToSeat sends it to a seat, and Update switches
 * state when it arrives. On arrival it slides onto the seat, turns on its NavMeshObstacle and
 * sits, and callbacks handed to LateTimeCall show the chopstick, place a random three-item order
 * and may send it to fetch the top wrapped sushi of a full drink station. The Leaving state sends
 * it to the door exit and frees the seat. m_State, the seat and the CustomerNeed component are
 * shared among these steps and coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;
using Random = UnityEngine.Random;

public class Customer : MonoBehaviour {

    public GameObject[] m_Bodies;
    public GameObject[] m_Heads;
    public GameObject m_Chopstick;

    private NavMeshAgent m_Agent;
    private NavMeshObstacle m_Obstacle;
    public Animator m_Animator;

    CustomerState m_State;

    public Seat m_Seat;
    public CustomerNeed m_CustomerNeed;

    int m_MoneyToPay;

    void Awake()
    {
        m_Agent = GetComponent<NavMeshAgent>();
        m_Obstacle = GetComponent<NavMeshObstacle>();
        // Overwrites any Animator assigned in the inspector with the one on this object.
        m_Animator = GetComponent<Animator>();

        m_CustomerNeed = GetComponent<CustomerNeed>();
    }

    void Start () 
    {
        
    }
	
    public void OnEnable()
    {
        // Picks a new body and head each time the object is enabled.
        RandomAppearance();
    }

	// Update is called once per frame
	void Update () 
    {
        switch (m_State)
        {
            case CustomerState.GoingToSeatAndOrdering:

                // remainingDistance is not reliable while a path is still being computed.
                if (m_Agent.pathPending == false)
                {
                    if (m_Agent.remainingDistance <= m_Agent.stoppingDistance + 0.01f)
                    {
                        // Switching state at once keeps this arrival branch from running again on
                        // later frames.
                        m_State = CustomerState.Eating;

                        Vector3 desPos = transform.position;
                        // Steps 0.35 units forward on the horizontal plane and drops to the seat's
                        // height, so the guest ends up on the seat.
                        desPos += new Vector3(transform.forward.x, 0f, transform.forward.z) * 0.35f;
                        desPos.y = m_Seat.transform.position.y;
                        transform.DOMove(desPos, 0.5f);

                        // While seated, the guest acts as an obstacle so other agents steer around
                        // it.
                        m_Obstacle.enabled = true;

                        m_Seat.m_IsOccupied = true;

                        transform.DOLookAt(m_Seat.transform.position, 0.5f);

                        //animation
                        this.LateTimeCall(
                            0.5f, 
                            () =>
                            {
                                m_Animator.SetBool(CustomerAnimation.isSitting, true);

                                this.LateTimeCall(0.5f, () => { m_Chopstick.gameObject.SetActive(true); });

                                this.LateTimeCall(1.5f, () => { RandomOrder(); });

                                this.LateTimeCall(
                                    1f, () => 
                                {
                                    SushiSlot slot = GameManager.Instance.GetFullDrinkStation();
                                    if (slot)
                                    {
                                        GameObject desSushi = slot.FindTopWrapSushi();
                                        if (desSushi)
                                        {
                                            StartCoroutine(coEatFromPlayer(desSushi));
                                        }
                                    }
                                });

                                this.LateTimeCall(
                                    20f, () => 
                                {
                                    // Changes to Leaving only from Eating, so a guest that is
                                    // already leaving is not sent to leave again.
                                    if (m_State == CustomerState.Eating)
                                        m_State = CustomerState.Leaving;
                                });
                            }
                        );
                    }
                }

                break;

            case CustomerState.Leaving:
                this.Leave();
                break;
        }
            
	}

    IEnumerator coEatFromPlayer(GameObject sushi)
    {
        yield return new WaitForSeconds(2f);

        m_Animator.SetBool(CustomerAnimation.isSitting, false);
        yield return new WaitForSeconds(0.4f);
        
        Sequence seq = DOTween.Sequence();

        //1
        seq.Append(
            this.transform.DOLookAt(sushi.transform.position, 0.5f)
        );

        // The obstacle is turned off before the agent moves, so the guest does not block its own
        // path.
        m_Obstacle.enabled = false;
        // With avoidance priority 99, this agent gives way to agents with lower values, such as
        // seated-bound guests at 0.
        m_Agent.avoidancePriority = 99;
        m_Agent.speed = 11f;
        m_Agent.angularSpeed = 350f;
        m_Agent.SetDestination(sushi.transform.position);

        //2
        seq.Append(
            this.transform.DOLookAt(this.m_Seat.transform.position, 0.5f)
        );

        // Polls once per frame until the agent stops within 0.05 units of its stopping distance.
        while (true)
        {
            // remainingDistance is stale until the new path is computed.
            if (!this.m_Agent.pathPending && this.m_Agent.remainingDistance <= this.m_Agent.stoppingDistance + 0.05f)
            {
                if (!m_Obstacle.enabled)
                    m_Obstacle.enabled = true;

                m_Animator.SetBool(CustomerAnimation.isEating, true);

                yield return new WaitForSeconds(1.5f);

                m_Animator.SetBool(CustomerAnimation.isEating, false);
                m_Chopstick.gameObject.SetActive(false);

                break;
            }
            yield return 1;
        }

        // The first sequence has run its course by now and takes no more steps: a new one eats the
        // sushi.
        seq = DOTween.Sequence();
        seq.Append(
            sushi.GetComponent<Transform>().DOScale(0f, 0.3f)
        );

        seq.AppendCallback(
            () => 
            {
                sushi.SetActive(false);
            }
        );

        seq.AppendInterval(0.5f);

        seq.Append(
            m_Animator.transform.DOLookAt(m_Seat.gameObject.transform.position, 0.8f)
        );

        // The guest sits at once, without waiting for the sushi sequence to finish.
        m_Animator.SetBool(CustomerAnimation.isSitting, true);
        m_Chopstick.gameObject.SetActive(true);

        // Returning to Eating lets the 20-second callback still move the guest to Leaving.
        m_State = CustomerState.Eating;

        this.LateTimeCall(0.3f, () => { RandomOrder(); });
    }

    /// <summary>
    /// Eats from the given slot for 1.5 s, hides the slot, then stands after another second and
    /// sets Leaving.
    /// </summary>
    IEnumerator coEat(SushiSlot slot)
    {
        yield return new WaitForSeconds(1f);

        m_Animator.SetBool(CustomerAnimation.isEating, true);

        yield return new WaitForSeconds(1.5f);

        m_Animator.SetBool(CustomerAnimation.isEating, false);
        ///these two lines need to be in the correct order
        //should be finish stuff before calling things that can call OnDisable()
        slot.gameObject.SetActive(false);

        yield return new WaitForSeconds(1f);

        m_Animator.SetBool(CustomerAnimation.isSitting, false);

        m_State = CustomerState.Leaving;
    }

    private void Leave()
    {
        // Same fast, low-priority movement as the sushi fetch, so the leaving guest gives way to
        // others.
        m_Agent.avoidancePriority = 99;
        m_Agent.speed = 11f;
        m_Agent.angularSpeed = 350f;

        m_Obstacle.enabled = false;
        m_Agent.SetDestination(GameManager.Instance.m_DoorExit.position);

        // Update acts only in GoingToSeatAndOrdering and Leaving, so this state makes Leave run
        // once instead of resetting the path every frame.
        m_State = CustomerState.Eating;

        m_Seat.m_IsOccupied = false;
        m_Seat.popOrderFoodUI();

        transform.DOLookAt(GameManager.Instance.m_DoorExit.position, 0.5f);
    }

    void RandomAppearance()
    {
        foreach (GameObject go in m_Bodies)
            go.SetActive(false);   
        // Random.Range with int bounds excludes the upper bound, so every entry can be chosen.
        m_Bodies[Random.Range(0, m_Bodies.Length)].SetActive(true);

        foreach (GameObject go in m_Heads)
            go.SetActive(false);
        m_Heads[Random.Range(0, m_Heads.Length)].SetActive(true);
    }

    public void GoToSeat(Seat seat)
    {
        // Priority 0 makes other agents give way to this one while it walks to its seat.
        m_Agent.avoidancePriority = 0;
        m_Agent.speed = 3.5f;
        m_Agent.angularSpeed = 120f;

        m_State = CustomerState.GoingToSeatAndOrdering;
        m_Seat = seat;
        m_Agent.SetDestination(seat.transform.position);
    }

    public void RandomOrder()
    {
        //destroy previous needs
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            // Children are destroyed from the last index down, so the remaining indices stay valid
            // during the loop.
            Destroy(transform.GetChild(i).gameObject);
        }
        if (m_CustomerNeed != null)
            Destroy(m_CustomerNeed);

        //customers wake-up and create a need
        m_CustomerNeed = this.gameObject.AddComponent<CustomerNeed>();

        for (int i = 0; i < 3; i++)
        {
            Order tempOrder = new Order();

            //set food type
            var cate = GameManager.Instance.m_AvailableSushiIndex;
            // Picks a sushi type from the available index list; each pick is independent, so the
            // same type can appear twice.
            int t = GameManager.Instance.m_AvailableSushiIndex[Random.Range(0, cate.Count)];

			PlayerAssets pla = (PlayerAssets)t;
            tempOrder.m_Type = pla;

            //set food quantity
            int q = Random.Range(1, 9);
            tempOrder.m_Quantity = q;

            //calculate this customer's paying
            if (i < 2)
            {
                // For example, a quantity of 3 at a price of 5 adds 15; m_MoneyToPay is never
                // reset, so every new order adds to the running total.
                m_MoneyToPay += q * GameManager.Instance.GetSushiPrice(pla);
            }
            else
            {
                //third one, an drinking thing, say it is a glass of water
                m_MoneyToPay += 1;
            }

            m_CustomerNeed.AddOrder(tempOrder);
        }

        m_CustomerNeed.Refresh();
    }

    public int GetSushiNeed(PlayerAssets type)
    {
        // Returns the quantity of the first order of that type and ignores later duplicates; 0
        // means no order of that type.
        for (int i = 0; i < m_CustomerNeed.m_OrderList.Count; i++)
        {
            if (m_CustomerNeed.m_OrderList[i].m_Type == type)
            {
                return m_CustomerNeed.m_OrderList[i].m_Quantity;
            }
        }

        return 0;
    }
}
