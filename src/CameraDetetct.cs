/*
 * Deactivates this object in any frame where it has no parent or its parent's name contains either
 * of two name fragments.
 */
using UnityEngine;
public class CameraDetetct : MonoBehaviour
{
    private void Update()
    {
        if (transform.parent == null || transform.parent.name.Contains("主角") || transform.parent.name.Contains("兔子"))
        {
            gameObject.SetActive(false);
        }
    }
}
