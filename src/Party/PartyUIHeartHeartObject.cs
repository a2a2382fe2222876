/*
 * Ends a flying heart: the trail is moved to the heart's parent and stopped so its last particles
 * can fade, and it is destroyed half a second after the heart.
 */
using UnityEngine;
using DG.Tweening;

namespace Party
{
    public class PartyUIHeartHeartObject : MonoBehaviour
    {

        #region Public Field
        public ParticleSystem TrailingEffect;
        #endregion

        #region Mono

        #endregion
        #region Public Method
        public void DestroyHeart(float time)
        {
            TrailingEffect.transform.SetParent(transform.parent);
            TrailingEffect.Stop();
            Destroy(gameObject, time);
            Destroy(TrailingEffect.gameObject, time + 0.5f);
        }
        #endregion
    }
}
