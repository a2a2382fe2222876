/*
 * Turns a fruit dropped on the juicer into juice for the linked cup. PutFruitIntoJuicer accepts
 * one fruit at a time: it places a copy at the drop point, empties the cup with RecreatCup and
 * starts MakeJuice. MakeJuice grows the fruit, fills the juicer's liquid, triggers the animator,
 * then destroys the fruit, has the cup fill in the same colour and drains its own liquid. The
 * drain's completion clears isRunning so the next fruit is accepted. Entering certain animator
 * states plays matching effect sounds.
 */
using DG.Tweening;
using Party.Halloween.Data;
using System.Collections;
using UnityEngine;

namespace Party.Halloween
{
    public class HalloweenPartyBuildingDrinksJuicer : MonoBehaviour
    {
        public Animator JuicerAnimator;
        public Transform FruitParent;    
        public Renderer Liquid;
        public float LiquidEmptyValue;
        public float LiquidFullValue;
        public HalloweenPartyBuildingDrinksCup Cup;
        private GameObject fruit;
        private Color fruitColor;

        private void Start()
        {
            // Each state machine behaviour on the animator reports state entries and exits back
            // here by name hash.
            AnimationStateMachine[] animStateMachines = JuicerAnimator.GetBehaviours<AnimationStateMachine>();
            for (int i = 0; i < animStateMachines.Length; i++)
            {
                animStateMachines[i].EnterStateCallback = SetCurrentAnimationState;
                animStateMachines[i].ExitStateCallback = SetExitAnimationState;
            }
        }
        private void SetCurrentAnimationState(int nameHash)
        {
            // Hashes are of full paths including the layer name, so renaming a state or layer
            // stops its sound with no error.
            if (nameHash == Animator.StringToHash("Base Layer.关上"))
            {
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.榨汁机盖子1);
            }
            else if (nameHash == Animator.StringToHash("Base Layer.结束"))
            {
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.榨汁机盖子2);
            }
            else if (nameHash == Animator.StringToHash("Base Layer.榨汁循环"))
            {
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.榨汁机榨汁);
            }
        }

        private void SetExitAnimationState(int nameHash)
        {
        }

        private void Update()
        {
            
        }

        /// <summary>
        /// Set while a fruit is being juiced and cleared only when the drain completes, so drops
        /// during the roughly 2.5 s cycle (0.5 + 1 + 1) are ignored.
        /// </summary>
        private bool isRunning = false;
        public void PutFruitIntoJuicer(GameObject fruitPrefab, Color color, Transform reference)
        {
            if (!isRunning)
            {
                isRunning = true;
                // A fruit left from an earlier run is destroyed before the new one is made.
                if (fruit != null)
                {
                    Destroy(fruit);
                }
                fruit = Utility.InstantiateGO(fruitPrefab, FruitParent);
                fruit.transform.position = reference.position;
                fruit.transform.localScale = reference.localScale;
                fruitColor = color;
                StartCoroutine(MakeJuice());
                // The cup is emptied at once, before the new juice is ready.
                Cup.RecreatCup();
            }
        }

        private IEnumerator MakeJuice()
        {
            Liquid.material.SetFloat("_Cut", LiquidEmptyValue);
            Liquid.material.SetColor("_MainColor", fruitColor);
            // The fruit jumps from the drop point to just above FruitParent's origin and grows
            // from zero over the first half second.
            fruit.transform.localPosition = new Vector3(0, 0.1f, 0);
            fruit.transform.localScale = Vector3.zero;
            fruit.transform.DOScale(1f, 0.5f);
            yield return new WaitForSeconds(0.5f);
            Liquid.gameObject.SetActive(true);
            Liquid.material.DOFloat(LiquidFullValue, "_Cut", 1);
            JuicerAnimator.SetTrigger("Start");
            yield return new WaitForSeconds(1f);
            Destroy(fruit);
            // The cup's one-second fill overlaps the juicer's one-second drain.
            Cup.PullJuice(fruitColor);
            Liquid.material.DOFloat(LiquidEmptyValue, "_Cut", 1).OnComplete(() =>
            {
                Liquid.gameObject.SetActive(false);
                isRunning = false;
            });
        }
    }
}
