using System;
using UnityEngine;

/// <summary>
/// Relays OnTriggerEnter to a single callback; setting a new one replaces the old.
/// </summary>
public class ColliderTrigger : MonoBehaviour
{
    private Action<Collider> triggerEnter;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void SetEnterCallBack(Action<Collider> triggerEnterCallBack)
    {
        triggerEnter = triggerEnterCallBack;
    }

    /// <summary>
    /// Unity only calls this if a collider is a trigger and one of the bodies has a Rigidbody.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (triggerEnter != null)
            triggerEnter(other);
    }
}
