/*
 * Holds what a character carries as a stack of Stackable objects parented under m_StackRoot.
 * Callers check whether it is full or empty, add items, count or destroy items of a type, or pop
 * the topmost item of a type or the topmost ready to cook. Popping detaches the item, clears its
 * on-stack flag and lifts it one unit.
 */
using System.Collections.Generic;
using UnityEngine;

public class Worker : MonoBehaviour
{
	// Fields
	private List<Stackable> m_Stack = new List<Stackable>();
	public Transform m_StackRoot;
	public float m_StackSpeedStart;
	public float m_StackSpeedAccelerator;
	public float m_StackStep;
	public int m_MaxStack;

	// Methods
	
	private void Start()
	{
	}

	private void Update()
	{
	}

	public bool IsStackFull()
	{
		// With m_MaxStack 0 or less the stack always counts as full.
		return this.m_Stack.Count >= this.m_MaxStack;
	}

	public bool IsStackEmpty()
	{
		return this.m_Stack.Count == 0;
	}

	public void AddStackable(GameObject go)
	{
		go.transform.parent = this.m_StackRoot;
		if (this.m_Stack.Count == 0)
		{
			go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else
		{
			// The first item sits at the root origin. Later items sit at the current top item's
			// stacking point, taken in the root's space.
			go.transform.localPosition = this.m_StackRoot.InverseTransformPoint(this.m_Stack[this.m_Stack.Count - 1].m_StackingPoint.position);
		}
		
		go.GetComponent<Stackable>().m_IsOnStack = true;
		if (go.GetComponent<Animator>() != null)
		{
			go.GetComponent<Animator>().enabled = false;
		}
		this.m_Stack.Add(go.GetComponent<Stackable>());
	}

	public bool HaveAsset(PlayerAssets asset, int quantity)
	{
		// Returns true only on a match found after quantity matches have been counted, so quantity
		// 2 needs three matching items.
		for (int i = 0; i < this.m_Stack.Count; i++)
		{
			if (this.m_Stack[i].m_Type == asset)
			{
				if (quantity == 0)
				{
					return true;
				}
				quantity--;
			}
		}
		return false;
	}

	public void UseAssets(PlayerAssets asset, int quantity)
	{
		for (int i = 0; i < this.m_Stack.Count; i++)
		{
			if (this.m_Stack[i].m_Type == asset)
			{
				// Stepping i back after RemoveAt re-checks the item that shifted into this slot; a
				// quantity of 0 or less never reaches the break, so every matching item is
				// destroyed.
				Object.Destroy(this.m_Stack[i].gameObject);
				this.m_Stack.RemoveAt(i);
				i--;
				quantity--;
				if (quantity == 0)
				{
					break;
				}
			}
		}
	}

	public GameObject PopAsset(PlayerAssets type)
	{
		if (this.m_Stack.Count == 0)
		{
			return null;
		}

		// Searches from the top, so the newest matching item comes off first; gives null when none
		// matches.
		for (int i = this.m_Stack.Count - 1; i >= 0; i--)
		{
			if (this.m_Stack[i].m_Type == type)
			{
				GameObject result = this.m_Stack[i].gameObject;
				result.transform.parent = null;
				result.GetComponent<Stackable>().m_IsOnStack = false;
				result.transform.position += Vector3.up * 1f;
				this.m_Stack.RemoveAt(i);
				return result;
			}
		}
		return null;
	}

	public GameObject PopAsset()
	{
		if (this.m_Stack.Count == 0)
		{
			return null;
		}
		for (int i = this.m_Stack.Count - 1; i >= 0; i--)
		{
			if (this.m_Stack[i].m_IsReadyToCook)
			{
				GameObject result = this.m_Stack[i].gameObject;
				result.transform.parent = null;
				result.GetComponent<Stackable>().m_IsOnStack = false;
				result.transform.position += Vector3.up * 1f;
				this.m_Stack.RemoveAt(i);
				return result;
			}
		}
		return null;
	}
}
