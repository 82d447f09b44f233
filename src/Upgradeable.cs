/*
 * Base for components that respond to a level-up; by default nothing happens.
 */
using UnityEngine;

public class Upgradeable : MonoBehaviour
{
	// Methods

	public virtual void OnLevelUp()
	{
	}
}
