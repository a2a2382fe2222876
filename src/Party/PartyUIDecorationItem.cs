/*
 * Icon in the decoration bar that spawns one copy of its ItemPrefab at each given scene slot. Each
 * copy appears in world space just above the icon, at 0.6 of the camera distance. It then either
 * flies and bounces into its slot behind a particle trail, or snaps there at once. The icon hides
 * itself once all copies exist.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Party
{
    public class PartyUIDecorationItem : MonoBehaviour
    {

        #region Public Field
        public Image IconImage;
        public GameObject ItemPrefab;
        public ParticleSystem FlyEffectPrefab;
        /// <summary>
        /// The owning manager sorts an icon by the first of these type fields that is not None; the
        /// other fields are not read for that.
        /// </summary>
        public DecorateType DecorationType;
        public SnackType FoodType;
        public ToyType ItemType;
        public FruitType Fruit;
        public Beverage DrinkType;
        #endregion
        
        #region Private Field

        #endregion

        #region Mono


        // Use this for initialization
        void Start()
        {



        }

        // Update is called once per frame
        void Update()
        {


        }

        #endregion
        #region Public Method
        public void CreateItemAndMoveToPosition(List<GameObject> parents, bool needWait)
        {
            if (needWait)
            {
                // Played once per call, however many slots there are.
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.装饰物飞入);
            }
            for (int i = 0; i < parents.Count; i++)
            {
                GameObject go = Utility.InstantiateGO(ItemPrefab, parents[i].transform);
                // Collected before the effect is added, and initialised only after the animated
                // arrival.
                PartyDragObject[] _dragObjects = go.GetComponentsInChildren<PartyDragObject>();
                GameObject effect = Utility.InstantiateGO(FlyEffectPrefab.gameObject, go.transform);
                // The icon position plus 100 units up is projected to screen by the UI camera,
                // given a depth, and turned back into a world point by the party camera.
                Vector3 fromPos = Singleton<PartyUIManager>.Instance.UICamera.WorldToScreenPoint(IconImage.transform.position + Vector3.up * 100); //image top
                fromPos.z = Singleton<PartyCameraController>.Instance.CameraDistance * 0.6f;
                go.transform.position = Singleton<PartyCameraController>.Instance.MainCamera.ScreenToWorldPoint(fromPos);
                if (needWait)
                {
                    // The move and the shrink to 0.2 run together for 0.5 seconds; only then does
                    // the elastic grow back to 1 start.
                    go.transform.DOLocalMove(Vector3.zero, 0.5f);
                    go.transform.DOScale(Vector3.one * 0.2f, 0.5f).OnComplete(() =>
                    {
                        go.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutElastic).OnComplete(() =>
                        {
                            Destroy(effect);
                            if (_dragObjects.Length > 0)
                            {
                                for (int j = 0; j < _dragObjects.Length; j++)
                                {
                                    _dragObjects[j].Init();
                                }
                            }
                        });
                        // Runs as the grow starts, so the trail stops emitting while the item
                        // bounces and is destroyed when it settles.
                        effect.GetComponent<ParticleSystem>().Stop();
                    });
                }
                else
                {
                    // On this path the drag objects are not initialised here.
                    go.transform.localPosition = Vector3.zero;
                    Destroy(effect);
                }
            }
            IconImage.gameObject.SetActive(false);
        }
        #endregion
    }
}
