/*
 * Runs a photo booth building: placing a character poses it and makes the camera prop pulse, and
 * tapping the prop photographs the first character inside. The tap starts the TakePicture
 * coroutine, which renders PhotoCamera into a sprite through CaptureCamera, hands it to the UI
 * photo, fires the flash and then moves the character to the exit. canTakePhoto gates the tap: it
 * is set on each placement and cleared by a tap, by the last character leaving, or by everyone
 * moving out.
 */
namespace Party.Halloween
{
    using DG.Tweening;
    using UnityEngine;

    public class HalloweenPartyBuildingTakePicture : PartyBuildingItem
    {
        public Transform ChangjingluPosition;
        public Camera PhotoCamera;
        public HalloweenPartyPhoto UIPhoto;
        public GameObject ScenePhotoPrefab;
        public Transform ExitPosition;
        public ParticleSystem FlashEffect;
        public GameObject CameraObject;
        /// <summary>
        /// Instance of ScenePhotoPrefab held in the character's right hand; it is destroyed when
        /// the happy animation ends.
        /// </summary>
        private GameObject picture;
        private Coroutine takePictureCoroutine;
        private PartyCharacter lastCharacter;
        private bool canTakePhoto;

        /// <summary>
        /// Pulse tween on CameraObject's scale. Its completion handler restarts it, so it repeats
        /// until DOKill stops it on a tap.
        /// </summary>
        private DG.Tweening.Tweener cameraTweener;

        // Use this for initialization
        protected override void Start()
        {
            base.Start();
            // The tap handler is registered once here; canTakePhoto decides on each tap whether it
            // acts.
            EventTriggerListener.Get(CameraObject).onClick = CameraOnClick;
        }

        // Update is called once per frame
        protected override void Update()
        {
            base.Update();
        }

        private void CameraOnClick(GameObject target)
        {
            if (canTakePhoto)
            {
				// Stops the pulse and snaps the scale back to 1, since a killed tween would leave
				// the prop mid-pulse, for example at 1.1.
				CameraObject.transform.DOKill(false);
				CameraObject.transform.localScale = Vector3.one;
                // Only the first character in the building is photographed; canTakePhoto is
                // cleared so further clicks do nothing until another character is put in.
                takePictureCoroutine = StartCoroutine(TakePicture(characterList[0]));
                canTakePhoto = false;
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.相机);
                Singleton<PartyUIManager>.Instance.CloseCharacterSelectUI();
            }
        }

        public override Transform PutCharacterToBuilding(PartyCharacter character, bool isFromUI = false)
        {
            Transform t = base.PutCharacterToBuilding(character, isFromUI);
            if (t != null)
            {
                ((HalloweenPartyCharacter)character).PlayTakePicture();
                if (character.CharacterType == CharactersEnum.长颈鹿)
				{
					character.transform.position = ChangjingluPosition.position;
					
				}

                // Runs only when a different character was remembered before; that earlier
                // character is sent back to the terrain.
                if (lastCharacter != character && lastCharacter != null)
                {
                    lastCharacter.PutCharacterToTerrain(false);
                    lastCharacter = character;
                }
                canTakePhoto = true;

				CameraObject.transform.localScale = Vector3.one;
                // Scales to 1.2 over 0.3 s with 4 yoyo loops (up, down, up, down), 1.2 s in all.
                // On completion, Restart(true, 3) replays it after a 3 s delay, so the prop pulses
                // for 1.2 s about every 4.2 s.
                cameraTweener = CameraObject.transform.DOScale(1.2f, 0.3f).SetLoops(4, DG.Tweening.LoopType.Yoyo).OnComplete(()=> 
				{
					cameraTweener.Restart (true, 3);
				});

                // The character stays on TransparentFX while inside; OnCharacterOutBuilding and
                // the end of TakePicture put it back on Player.
                Utility.ChangeLayer(character.gameObject, LayersName.TransparentFX);
            }
            return t;
        }

        public override void OnCharacterOutBuilding(PartyCharacter character)
        {
            base.OnCharacterOutBuilding(character);
            Utility.ChangeLayer(character.gameObject, LayersName.Player);
            // With no one left to photograph, the camera takes no tap.
            if (characterList.Count == 0)
            {
                canTakePhoto = false;
            }
        }

        private System.Collections.IEnumerator TakePicture(PartyCharacter character)
        {
            yield return new WaitForSeconds(0.5f);
            // The capture runs here, 0.5 s after the tap and before the flash. The delegate gives
            // the character a prop photo and a happy animation; when that animation ends, the prop
            // is destroyed and the character stops playing.
            UIPhoto.ShowPhoto(CaptureCamera(), character, delegate ()
            {
                picture = Utility.InstantiateGO(ScenePhotoPrefab, character.RightHand);
                ((HalloweenPartyCharacter)character).PlayHappy();
                ((HalloweenPartyCharacter)character).SetHappyEndCallback(delegate
                {
                    Destroy(picture);
                    character.StopPlay();
                });
            });
            yield return null;
            // The flash shows for 1 s, then the character is moved to ExitPosition and its layer
            // is returned to Player.
            FlashEffect.gameObject.SetActive(true);
            FlashEffect.Play();
            yield return new WaitForSeconds(1);
			FlashEffect.gameObject.SetActive(false);
            character.transform.position = ExitPosition.position;
            Utility.ChangeLayer(character.gameObject, LayersName.Player);
            yield return null;
        }

        private Sprite CaptureCamera()
        {
            // Renders once into an off-screen 512x512 target; the camera is active only for this
            // render.
            RenderTexture rt = new RenderTexture(512, 512, 64);
            PhotoCamera.gameObject.SetActive(true);
            PhotoCamera.targetTexture = rt;
            PhotoCamera.Render();

            // ReadPixels copies from the active render texture, so rt must be made active first;
            // the read rectangle covers the full 512x512.
            RenderTexture.active = rt;
            Texture2D screenShot = new Texture2D(512, 512, TextureFormat.ARGB32, false);
            screenShot.ReadPixels(new Rect(0, 0, 512, 512), 0, 0);
            screenShot.Apply();

            // Detaches and releases the render target so that later renders by this camera, and
            // reads from the screen, are not directed to it.
            PhotoCamera.targetTexture = null;
            RenderTexture.active = null;
            Destroy(rt);
            PhotoCamera.gameObject.SetActive(false);

            // The sprite wraps the Texture2D, and the pivot (0.5, 0.5) centres it.
            return Sprite.Create(screenShot, new Rect(0, 0, 512, 512), new Vector2(0.5f, 0.5f));
        }

        protected override void AllPlayerMoveOut()
        {
            base.AllPlayerMoveOut();
            // Clears the remembered character and the tap gate once everyone has left.
            lastCharacter = null;
            canTakePhoto = false;
        }
    }
}
