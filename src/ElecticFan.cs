/*
 * Turns this object about its local Y axis at 50 degrees per second.
 */
using UnityEngine;

public class ElecticFan : MonoBehaviour
{
	public Transform myTransform;

	public void Start()
	{
		myTransform = GetComponent<Transform>();
	}

	private void Update()
	{
		// Multiplying by deltaTime keeps the spin speed independent of frame rate.
		myTransform.localEulerAngles += new Vector3(0f, Time.deltaTime * 50f, 0f);
	}
}
