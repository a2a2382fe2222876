using UnityEngine;

namespace Party.BeachParty
{
    public class BeachPartySwimmingPoolBall : MonoBehaviour
    {
        public Animator Ball;

        // Start is called before the first frame update
        void Start()
        {
            // Random start phase and speed keep several balls using the same clip from bobbing in
            // step.
            Ball.Play("浮动", 0, Random.Range(0f, 1f));
            Ball.speed = Random.Range(0.7f, 1.2f);
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
