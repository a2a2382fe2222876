// Plain stand-in for DynamicBone's DynamicBoneCollider, written for this project: a component the
// bones would bounce off; nothing is simulated.
using UnityEngine;

/// <summary>A collider for dynamic bones; only its enabled switch is used.</summary>
public class DynamicBoneCollider : MonoBehaviour
{
}
