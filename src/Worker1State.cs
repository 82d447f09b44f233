using System.Collections;
using UnityEngine;

public enum Worker1State
{
	CollectFish,
	GettingFish,
	GotFish,
	DeliveringFish,
	WalkToChef1,
	WalkToChef2,
	WorkerStop
}

public partial class Worker1
{
	/// <summary>
	/// Gives the worker its chef at once, then turns the agent back on once Start has placed the worker.
	/// </summary>
	private IEnumerator coWaitBeforeStart()
	{
		this.m_Chef = this.m_Chef1Transform.GetComponent<Chef>();
		yield return new WaitForSeconds(1f);
		this.m_Agent.enabled = true;
	}
}
