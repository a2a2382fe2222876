/*
 * Freezes the TurnPan on the same object: it saves the pan's speed, holds it at zero and shows an
 * effect for lifeTime seconds, then removes itself, restoring the speed and hiding the effect.
 */
using UnityEngine;

public class FreezePeriod : MonoBehaviour {

    public float speed;
    public GameObject m_effect;
    private TurnPan m_turnPan;
    public float lifeTime = 5;
	// Use this for initialization
	public void Start () {
        m_turnPan = GetComponent<TurnPan>();
        speed = m_turnPan.GetSpeed;
        m_turnPan.TurnSpeed(0.0f, false);
        m_effect.SetActive(true);
	}
	
	// Update is called once per frame
	public void Update () {
        lifeTime -= Time.deltaTime;
        // Zero is reapplied every frame, so any speed set elsewhere during the freeze is
        // overridden.
        m_turnPan.TurnSpeed(0.0f, false);

        if (lifeTime <=0)
        {
            lifeTime = 10000;
            Destroy(this);
        }
	}

    public void OnDestroy()
    {
        m_turnPan.TurnSpeed(speed, false);
        m_effect.SetActive(false);
    }
}
