/*
 * Runs a helper on a NavMesh as a per-frame state machine over Worker2State. It moves between the
 * two chefs' containers and takes items from m_Chef into its Worker stack at the target grill. It
 * carries them back and launches each toward m_Chef with FlyTo, stopping when its stack empties,
 * nothing is ready, or m_Chef reports it is not time to fire. Start disables the agent and puts
 * the worker at the second chef; OnEnable starts coWaitBeforeStart when a second chef is set.
 */
using UnityEngine;
using UnityEngine.AI;

public partial class Worker2 : MonoBehaviour
{
	// Fields
	private NavMeshAgent m_Agent;
	public Animator m_Animator;
	private Worker2State m_State;
	public Transform m_DeliveryPos;
	public Transform m_Chef1Transform;
	public Transform m_Chef2Transform;
	private Worker m_Worker;
	public Container m_Con1;
	public Container m_Con2;
	private Transform m_TargetTransform;
	private Chef m_Chef;

	// Methods

	private void Start()
	{
		this.m_Con1.gameObject.SetActive(true);
		this.m_Con2.gameObject.SetActive(true);
		this.m_Agent = base.GetComponent<NavMeshAgent>();
		this.m_Agent.enabled = false;
		base.transform.position = this.m_Chef2Transform.position;
		this.m_Worker = base.GetComponent<Worker>();
		this.m_State = Worker2State.CollectSushi;
		this.m_TargetTransform = this.m_Con1.m_Grill.transform;
	}

	private void OnEnable()
	{
		if (this.m_Chef2Transform != null)
		{
			base.StartCoroutine(this.coWaitBeforeStart());
		}
	}

	private void Update()
	{
		// Standing still gives an animation speed of 0.4; moving at 1.5 gives 1.0.
		this.m_Animator.speed = (base.GetComponent<NavMeshAgent>().velocity.magnitude + 1f) / 2.5f;
		if (this.m_State == Worker2State.CollectSushi)
		{
			this.m_Chef.FireFull();
			this.m_Agent.SetDestination(this.m_DeliveryPos.position);
			// With an empty stack this sets WorkerStop, whose branch sets CollectSushi again next
			// frame, so the agent keeps heading for m_DeliveryPos; with items it retargets the
			// grill.
			this.StartDeliverFish();
			this.PlayWalkAnim();
			return;
		}
		if (this.m_State == Worker2State.WalkToChef1 && Vector3.Distance(base.transform.position, this.m_Agent.destination) <= 0.5f)
		{
			// Arrival means within 0.5 of the destination. An empty container or a full m_Con1
			// sends the worker on to the other chef; otherwise that chef fires and collecting
			// resumes.
			if (!this.m_Chef1Transform.GetComponent<Container>().HaveStock() || this.m_Con1.IsFull())
			{
				this.m_State = Worker2State.WalkToChef2;
				this.m_Agent.SetDestination(this.m_Chef2Transform.position);
			}
			else
			{
				this.m_Chef1Transform.GetComponent<Chef>().FireMineNow();
				this.m_State = Worker2State.CollectSushi;
				this.PlayIdleAnim();
			}
		}
		if (this.m_State == Worker2State.WalkToChef2 && Vector3.Distance(base.transform.position, this.m_Agent.destination) <= 0.5f)
		{
			if (!this.m_Chef2Transform.GetComponent<Container>().HaveStock() || this.m_Con2.IsFull())
			{
				this.m_State = Worker2State.WalkToChef1;
				this.m_Agent.SetDestination(this.m_Chef1Transform.position);
			}
			else
			{
				this.m_Chef2Transform.GetComponent<Chef>().FireMineNow();
				this.m_State = Worker2State.CollectSushi;
				this.PlayIdleAnim();
			}
		}
		if (this.m_State == Worker2State.GotSushi)
		{
			if (Vector3.Distance(base.transform.position, this.m_TargetTransform.position) <= 0.5f)
			{
				Stackable stackable = this.m_Chef.PopBurger();
				if (stackable != null)
				{
					this.m_Worker.AddStackable(stackable.gameObject);
					// The 6× scale while carried is undone by the division on delivery.
					stackable.transform.localScale *= 6f;
					this.m_State = Worker2State.DeliveringSushi;
					this.StartDeliverFish();
				}
				else
				{
					this.m_State = Worker2State.WorkerStop;
					this.PlayIdleAnim();
				}
			}
		}
		else if (!this.m_Chef.IsTimeToFire(this.m_TargetTransform.GetComponent<Container>().m_Min, this.m_TargetTransform.GetComponent<Container>().m_Max))
		{
			this.m_State = Worker2State.WorkerStop;
		}
		if (this.m_State == Worker2State.DeliveringSushi && !this.m_Worker.IsStackEmpty() && Vector3.Distance(base.transform.position, this.m_TargetTransform.position) <= 0.5f)
		{
			GameObject item = this.m_Worker.PopAsset();
			item.transform.position = this.m_TargetTransform.position;
			item.transform.localScale /= 6f;
			item.AddComponent<FlyTo>();
			// Every item is launched to the position for GameRes.ALGA_TAG, whatever its own tag.
			item.GetComponent<FlyTo>().Launch(this.m_Chef.FishPosition(GameRes.ALGA_TAG));
			// The last item delivered sends the worker back for more.
			this.StartDeliverFish();
		}
		if (this.m_State == Worker2State.WorkerStop)
		{
			// An empty stack heads back to m_DeliveryPos; items still held are retargeted at the
			// grill, though the time check above can stop the worker again next frame.
			if (this.m_Worker.IsStackEmpty())
			{
				this.m_Agent.SetDestination(this.m_DeliveryPos.position);
				this.m_State = Worker2State.CollectSushi;
				this.PlayWalkAnim();
			}
			else
			{
				// Items taken in while stopped are delivered.
				this.StartDeliverFish();
			}
			this.m_Chef.FireFree();
		}
	}

	private void StartCollectSushi()
	{
		if (this.m_Worker.IsStackFull())
		{
			this.m_State = Worker2State.WorkerStop;
			return;
		}
		this.m_Agent.SetDestination(this.m_TargetTransform.position);
		this.m_State = Worker2State.GettingSushi;
		this.PlayWalkAnim();
	}

	private void StartDeliverFish()
	{
		if (this.m_Worker.IsStackEmpty())
		{
			this.m_State = Worker2State.WorkerStop;
			return;
		}
		this.m_Agent.SetDestination(this.m_TargetTransform.position);
		this.m_State = Worker2State.DeliveringSushi;
		this.PlayWalkAnim();
	}

	private void PlayWalkAnim()
	{
		this.m_Animator.SetBool("idleAnim", false);
	}

	private void PlayIdleAnim()
	{
		this.m_Animator.SetBool("idleAnim", true);
	}
}
