using UnityEngine;

/// <summary>
/// A turntable turning about its up axis.
/// </summary>
public class TurnPan : MonoBehaviour
{
    /// <summary>
    /// Shown while an ice ball holds the table still.
    /// </summary>
    public GameObject m_freezeEffect;
    private float m_speed;
    private float m_targetSpeed;

    /// <summary>
    /// The speed set, in degrees a second.
    /// </summary>
    public float GetSpeed
    {
        get { return m_targetSpeed; }
    }

    /// <summary>
    /// Sets the speed (negative turns the other way), at once or easing to it.
    /// </summary>
    public void TurnSpeed(float speed, bool isEase)
    {
        m_targetSpeed = speed;
        if (!isEase)
        {
            m_speed = speed;
        }
    }

    private void Update()
    {
        m_speed = Mathf.MoveTowards(m_speed, m_targetSpeed, 40f * Time.deltaTime);
        transform.Rotate(0f, m_speed * Time.deltaTime, 0f);
    }
}
