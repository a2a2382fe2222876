/*
 * Base component with an empty virtual SetUiAttribute that subclasses override.
 */
using UnityEngine;

namespace Shopping
{
    public class UiAttribute : MonoBehaviour
    {
        public virtual void SetUiAttribute(object m_enum, int targetNum)
        {

        }
    }
}
