/*
 * One drum of the loading animation. Show raises the drum, swaps in its broken model, then either
 * pops up the toy if one was assigned or plays the explosion, and lets the drum settle. Hide
 * resets everything and clears Toy, so only the drum handed the toy in the next round shows it.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// LoadingScene鼓子项
/// </summary>
public class LoadingSceneDrumItem : MonoBehaviour {

    /// <summary>
    /// 完整鼓
    /// </summary>
    public GameObject IntactDrum;

    /// <summary>
    /// 损坏的鼓
    /// </summary>
    public GameObject BrokenDrum;

    /// <summary>
    /// 爆炸特效
    /// </summary>
    public ParticleSystem BrokenEffect;

    /// <summary>
    /// 玩具
    /// </summary>
    public Transform Toy;

    public AudioClip ToySound;
    public AudioClip BombSound;
    public AudioSource EffectAudioSource;

    void Start()
    {
    }

    void Update ()
    {	    
	}

    public void Show()
    {
        // 0 makes the clips play fully 2D, so distance from the camera doesn't change their
        // volume.
        EffectAudioSource.spatialBlend = 0;

        transform.DOLocalMoveY(0.65f, 0.2f).OnComplete(() =>
        {
            IntactDrum.SetActive(false);
            BrokenDrum.SetActive(true);

            if (Toy != null)
            {
                Toy.transform.localScale = Vector3.zero;
                Toy.gameObject.SetActive(true);
                Toy.DOScale(1, 0.5f);

                // Face the camera, then keep only the yaw so the toy stays upright.
                Toy.transform.LookAt(Camera.main.transform);
                Vector3 _toyRotation = Toy.transform.eulerAngles;
                _toyRotation.x = 0;
                _toyRotation.z = 0;
                Toy.transform.eulerAngles = _toyRotation;

                EffectAudioSource.PlayOneShot(ToySound);

            }
            else if(BrokenEffect !=null)
            {
                BrokenEffect.gameObject.SetActive(true);
                BrokenEffect.Play();

                EffectAudioSource.PlayOneShot(BombSound);
            }

        });
        // The 0.3 s delay starts this drop after the 0.2 s rise has ended, so the two moves on the
        // same axis never overlap.
        transform.DOLocalMoveY(0.5f, 0.5f).SetDelay(0.3f);
    }

    public void Hide()
    {
        IntactDrum.SetActive(true);
        BrokenDrum.SetActive(false);

        if (BrokenEffect != null)
        {
            BrokenEffect.Stop();
        }
        if (Toy != null)
        {
            Toy.gameObject.SetActive(false);
            Toy.localScale = Vector3.zero;
        }

        Vector3 _pos = transform.localPosition;
        _pos.y = 0.55f;
        transform.localPosition = _pos;
        // Cleared so that only the drum picked by the progress controller next round gets the toy.
        Toy = null;
    }
}
