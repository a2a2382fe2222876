/*
 * Pairs a particle system with its effect type, which the game manager matches against the chosen
 * effect, and plays or stops it.
 */
using UnityEngine;

namespace Party.Dance
{
    /// <summary>
    /// 派對跳舞特效
    /// </summary>
    public class PartyDanceEffect : MonoBehaviour
    {
        public ParticleSystem Effect;
        public PartyDanceEffectEnum EffectType;

        public void PlayEffect()
        {
            Effect.Play();
        }

        public void StopEffect()
        {
            Effect.Stop();
        }
    }
}
