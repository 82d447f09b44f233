using UnityEngine;

/// <summary>
/// An empty component: it has no fields, and Start and Update do nothing.
/// </summary>
public class CustomerManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
