/*
 * A component that holds one public boolean flag per GameObject.
 */
using UnityEngine;

public class ObjectAttribute : MonoBehaviour 
{  
	public bool m_isHasPlastic;
}
