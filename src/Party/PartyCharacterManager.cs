/*
 * Spawns the characters who walk around the party scene, wires up their drag, move-end and goal
 * callbacks, and keeps them wandering between random navigation mesh points with a 3 to 5 second
 * pause after each move. At most twelve characters stay in the scene, and each add beyond that
 * removes the oldest. Up to two characters at a time carry a goal billboard, which halts their
 * wandering. Cheering puts everyone into the cheer clip and blocks new wander steps until
 * EveryoneStopCheer.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.EventSystems;
using System;
using SavingData;

namespace Party
{
    /// <summary>
    /// 角色管理
    /// </summary>
    public class PartyCharacterManager : MonoBehaviour
    {
        /// <summary>
        /// 最大同時顯示目標者數量
        /// </summary>
        private const int maxTargetNumber = 2;
        /// <summary>
        /// 最大場景角色數量
        /// </summary>
        private const int maxCharacterInScene = 12;

        /// <summary>
        /// 角色動畫Hash
        /// </summary>
        public PartyCharacterAnimationHashs AnimHashs;

        /// <summary>
        /// 所有角色Prefab
        /// </summary>
        public List<PartyCharacter> CharacterPrefab;

        /// <summary>
        /// 歡呼位置
        /// </summary>
        public List<Transform> CheerPosition;

        /// <summary>
        /// 跳舞位置
        /// </summary>
        public List<Transform> DancePosition;

        /// <summary>
        /// 歡呼時用的禮物盒
        /// </summary>
        public GameObject CheerGiftBox;

        /// <summary>
        /// 場景中角色列表
        /// </summary>
        private List<PartyCharacter> createdCharacter = new List<PartyCharacter>();
        /// <summary>
        /// Set by Init. Until then both are null, and the private handlers call them only when they
        /// are set.
        /// </summary>
        private Action<PartyCharacter> pickUpCharacterAction;
        private Action<PartyCharacter, PointerEventData> dragCharacterEndAction;
        /// <summary>
        /// While true, DelayMoveToNextPosition does nothing, so move-end callbacks do not send
        /// characters off.
        /// </summary>
        private bool isCheering;
        /// <summary>
        /// The pending wander coroutine for each character. It is replaced on each move end and
        /// stopped when the character is picked up, stops moving, gets a goal, cheers or is
        /// removed.
        /// </summary>
        private Dictionary<PartyCharacter, Coroutine> characterMoveEndCoroutine = new Dictionary<PartyCharacter, Coroutine>();
        /// <summary>
        /// Characters currently showing a goal billboard, with the building each one points to. The
        /// size of this dictionary is what limits goals to two.
        /// </summary>
        private Dictionary<PartyCharacter, PartyBuildingEnum> characterWithTarget = new Dictionary<PartyCharacter, PartyBuildingEnum>();

        void Start()
        {
            // Goal billboards start only once the beach drink guide has been seen.
            if(PlayerStorageData.HasGuideBeachDrinkBefore)
            {
                StartShowCharacterBillboard();
            }
        }

        /// <summary>
        /// 開始顯示目標者技能
        /// </summary>
        public void StartShowCharacterBillboard()
        {
            // Two attempts ten seconds apart fill the two goal slots one after the other.
            Invoke("ShowCharacterTarget", 1);
            Invoke("ShowCharacterTarget", 11);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="pickUpCharacter"></param>
        /// <param name="dragEnd"></param>
        public void Init(Action<PartyCharacter> pickUpCharacter, Action<PartyCharacter, PointerEventData> dragEnd)
        {
            pickUpCharacterAction = pickUpCharacter;
            dragCharacterEndAction = dragEnd;
        }

        void Update()
        {

        }

        /// <summary>
        /// 增加場景角色(有衣服)，舊
        /// </summary>
        /// <param name="character"></param>
        /// <param name="position"></param>
        public void AddCharacter(PartyPlayerOrderData.PlayerWithCloth character, Vector3 position)
        {
            // Spawns at the given point and starts wandering at once.
            GameObject _character = Utility.InstantiateGO(CharacterPrefab.Find(x => x.CharacterType == character.CharacterType).gameObject, transform);
            _character.transform.position = position;
            var _player = _character.GetComponent<PartyCharacter>();
            // The character calls this at each move end, and the stored reference is overwritten
            // with the new coroutine.
            _player.Init(AnimHashs, (isImmediately) =>
            {
                characterMoveEndCoroutine[_player] = StartCoroutine(DelayMoveToNextPosition(_player, isImmediately));
            });
            _player.SetDragCharacterAction(PickUpCharacter, DragCharacterEnd);
            _player.SetStopNormalMoveEndAction(StopMoveEndAction);
            _player.MoveToPosition(GetRandomLocation(), 1f, 120f);
            _player.SetHideTargetAction(OnHideTargetCallback);
            //換衣服
            var _cloth = PartyCharacterClothManager.Instance.GetSceneClothItem(character.CharacterType, character.CharacterCloth);
            // A null cloth item keeps the prefab's own outfit.
            if (_cloth != null)
            {
                _player.ChangeCloth(_cloth, true);
            }
            createdCharacter.Add(_player);
            SetRemainAddCharacterCount();
        }

        // 增加場景角色(有衣服)
        public void AddCharacter(PartyPlayerOrderData.PlayerWithCloth character)
        {
            // Same setup as the overload above, except the character spawns at a random navigation
            // mesh point.
            GameObject _character = Utility.InstantiateGO(CharacterPrefab.Find(x => x.CharacterType == character.CharacterType).gameObject, transform);
            _character.transform.position = GetRandomLocation();
            var _player = _character.GetComponent<PartyCharacter>();
            _player.Init(AnimHashs, (isImmediately) =>
            {
                characterMoveEndCoroutine[_player] = StartCoroutine(DelayMoveToNextPosition(_player, isImmediately));
            });
            _player.SetDragCharacterAction(PickUpCharacter, DragCharacterEnd);
            _player.SetStopNormalMoveEndAction(StopMoveEndAction);
            _player.MoveToPosition(GetRandomLocation(), 1f, 120f);
            _player.SetHideTargetAction(OnHideTargetCallback);
            //換衣服
            var _cloth = PartyCharacterClothManager.Instance.GetSceneClothItem(character.CharacterType, character.CharacterCloth);
            if (_cloth != null)
            {
                _player.ChangeCloth(_cloth, true);
            }
            createdCharacter.Add(_player);
            SetRemainAddCharacterCount();
        }

        // 增加場景角色(有衣服)
        public void AddCharacterToBuilding(PartyPlayerOrderData.PlayerWithCloth character, PartyBuildingItem building, Vector3 position)
        {
            GameObject _character = Utility.InstantiateGO(CharacterPrefab.Find(x => x.CharacterType == character.CharacterType).gameObject, transform);
            _character.transform.position = position;
            var _player = _character.GetComponent<PartyCharacter>();
            _player.SetParent(transform);
            _player.Init(AnimHashs, (isImmediately) =>
            {
                characterMoveEndCoroutine[_player] = StartCoroutine(DelayMoveToNextPosition(_player, isImmediately));
            });
            _player.SetDragCharacterAction(PickUpCharacter, DragCharacterEnd);
            _player.SetStopNormalMoveEndAction(StopMoveEndAction);
            _player.SetHideTargetAction(OnHideTargetCallback);
            //換衣服
            var _cloth = PartyCharacterClothManager.Instance.GetSceneClothItem(character.CharacterType, character.CharacterCloth);
            if (_cloth != null)
            {
                _player.ChangeCloth(_cloth, true);
            }
            createdCharacter.Add(_player);
            // Placed straight into the building instead of being sent to wander; a building that
            // takes no one (while another is entered) leaves it on the ground.
            if (building.PutCharacterToBuilding(_player, true) == null)
            {
                _player.PutCharacterToTerrain();
            }
            SetRemainAddCharacterCount();
        }

        private void SetRemainAddCharacterCount()
        {
            // This runs after each add, so the count here is at most 13 and one removal brings it
            // back to 12: the 13th spawn removes createdCharacter[0], the oldest.
            if(createdCharacter.Count > maxCharacterInScene)
            {
                // The UI is told which type and default outfit left the scene before the character
                // is destroyed.
                Singleton<PartyUIManager>.Instance.ReduceSceneCharacter(createdCharacter[0].CharacterType, createdCharacter[0].DefaultCloth);
                // The removed character's pending wander step is stopped and its entry dropped, so
                // no coroutine keeps working on a destroyed object.
                if (characterMoveEndCoroutine.ContainsKey(createdCharacter[0]))
                {
                    if (characterMoveEndCoroutine[createdCharacter[0]] != null)
                    {
                        StopCoroutine(characterMoveEndCoroutine[createdCharacter[0]]);
                    }
                    characterMoveEndCoroutine.Remove(createdCharacter[0]);
                }
                // Gives up its goal sign first, so the sign's slot and scene target are freed.
                createdCharacter[0].HideBillBoard();
                Destroy(createdCharacter[0].gameObject);
                createdCharacter.RemoveAt(0);
            }
            // The UI shows the free places: 12 minus the current count.
            Singleton<PartyUIManager>.Instance.SetReaminAddCharacterNumber(maxCharacterInScene - createdCharacter.Count);
        }

        /// <summary>
        /// 延遲移動
        /// </summary>
        /// <param name="player"></param>
        /// <param name="isImmediately"></param>
        /// <returns></returns>
        private IEnumerator DelayMoveToNextPosition(PartyCharacter player, bool isImmediately = false)
        {
            if(!isCheering)
            {
                // A character with a goal shows its billboard instead, and no further step is
                // scheduled here.
                if(player.TargetType != PartyBuildingEnum.None)
                {
                    player.ShowBillBoard();
                    yield break;
                }
                // isImmediately skips the random 3 to 5 second pause between moves.
                if (!isImmediately)
                {
                    yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 5f));
                }
                player.MoveToPosition(GetRandomLocation(), 1f, 120f);
            }
        }

        private void PickUpCharacter(PartyCharacter character)
        {
            // Stops the wander step first, so a character being dragged is not sent off by a
            // pending move.
            if (characterMoveEndCoroutine.ContainsKey(character) && characterMoveEndCoroutine[character] != null)
            {
                StopCoroutine(characterMoveEndCoroutine[character]);
            }
            pickUpCharacterAction?.Invoke(character);
        }

        private void DragCharacterEnd(PartyCharacter character, PointerEventData eventData)
        {
            dragCharacterEndAction?.Invoke(character, eventData);
        }

        /// <summary>
        /// 找尋下個可以移動到的座標
        /// </summary>
        /// <returns></returns>
        public Vector3 GetRandomLocation()
        {
            // The triangulation is recomputed on every call. indices holds three entries per
            // triangle, so t is a multiple of 3: with 30 indices there are 10 triangles,
            // Random.Range(0, 10) returns 0 to 9, and t is 0 to 27.
            NavMeshTriangulation navMeshData = NavMesh.CalculateTriangulation();

            // Pick the first indice of a random triangle in the nav mesh
            int t = UnityEngine.Random.Range(0, navMeshData.indices.Length / 3) * 3;

            // Select a random point on it
            Vector3 point = Vector3.Lerp(navMeshData.vertices[navMeshData.indices[t]], navMeshData.vertices[navMeshData.indices[t + 1]], UnityEngine.Random.value);
            // Blends the point on the first edge toward the third vertex, which keeps the result
            // inside the triangle.
            point = Vector3.Lerp(point, navMeshData.vertices[navMeshData.indices[t + 2]], UnityEngine.Random.value);
            return point;
        }

        /// <summary>
        /// 顯示角色技能(最大2個)
        /// </summary>
        public void ShowCharacterTarget()
        {
            // Does nothing once two characters have goals. The current goal holders are passed to
            // Utility.Range along with the full list.
            if (characterWithTarget.Count < maxTargetNumber)
            {
                PartyCharacter _targetCharacter = Utility.Range<PartyCharacter>(createdCharacter, new List<PartyCharacter>(characterWithTarget.Keys));
                PartyBuildingEnum _targetBuilding = Singleton<PartySceneManager>.Instance.GetCharacterTarget();
                // Its pending wander step is stopped, so it waits with the billboard instead of
                // moving off.
                if (characterMoveEndCoroutine.ContainsKey(_targetCharacter) && characterMoveEndCoroutine[_targetCharacter] != null)
                {
                    StopCoroutine(characterMoveEndCoroutine[_targetCharacter]);
                }
                _targetCharacter.SetBillBoard(_targetBuilding);
                characterWithTarget.Add(_targetCharacter, _targetBuilding);
            }
        }

        /// <summary>
        /// 隱藏角色技能
        /// </summary>
        public void HideCharacterTarget()
        {
            // Schedules the next goal in ten seconds, which keeps goals coming after each one
            // ends.
            Invoke("ShowCharacterTarget", 10);
        }

        /// <summary>
        /// 隱藏技能回呼
        /// </summary>
        /// <param name="character"></param>
        private void OnHideTargetCallback(PartyCharacter character)
        {
            //關閉角色目標提示
            Singleton<PartySceneManager>.Instance.CloseCharacterTarget(character.BillBoard.CurrentTexture);
            // Removing the entry frees a slot for the next ShowCharacterTarget; a character
            // without an entry is ignored.
            if (characterWithTarget.ContainsKey(character))
            {
                characterWithTarget.Remove(character);
            }
        }

        private void StopMoveEndAction(PartyCharacter character)
        {
            // The character calls this through SetStopNormalMoveEndAction; it stops the pending
            // wander step if one is stored.
            if (characterMoveEndCoroutine.ContainsKey(character) && characterMoveEndCoroutine[character] != null)
            {
                StopCoroutine(characterMoveEndCoroutine[character]);
            }
        }

        #region 歡呼
        /// <summary>
        /// 所有角色都去歡呼
        /// </summary>
        public void EveryoneGoToCheer(Vector3 cheerPosition)
        {
            // Spaces the characters evenly around a circle: four characters give 90 degrees,
            // placing them at 0, 90, 180 and 270.
            float _anglePerUnit = 360f / createdCharacter.Count;
            for (int counter = 0; counter < createdCharacter.Count; counter++)
            {
                //移除角色建築關聯
                if(createdCharacter[counter].IsInBuilding)
                {
                    // Characters inside a building are taken out onto the ground before cheering.
                    createdCharacter[counter].PutCharacterToTerrain(false);
                }
                //移動到目標位置
                createdCharacter[counter].BillBoard.gameObject.SetActive(false);
                // Billboards are hidden and blocked, so no goal sign shows while cheering.
                createdCharacter[counter].SetCanShowBillboard(false);
                // The radius is 2. _x and _z are computed but not used here.
                float _x = 2 * Mathf.Cos(_anglePerUnit * counter * Mathf.Deg2Rad);
                float _z = 2 * Mathf.Sin(_anglePerUnit * counter * Mathf.Deg2Rad);
                createdCharacter[counter].StopMove();
                if (characterMoveEndCoroutine.ContainsKey(createdCharacter[counter]) && characterMoveEndCoroutine[createdCharacter[counter]] != null)
                {
                    StopCoroutine(characterMoveEndCoroutine[createdCharacter[counter]]);
                }
                createdCharacter[counter].PlayCheer();
            }
            //攝影機拉近
            Singleton<PartyCameraController>.Instance.TweenCameraFOVToNormal();
            // Set after every character has stopped, and blocks wander steps until
            // EveryoneStopCheer.
            isCheering = true;
        }

        //角色回來本來位置停止歡呼
        public void EveryoneStopCheer()
        {
            // Cleared first, so move-end callbacks from here on schedule wander steps again.
            isCheering = false;

            //停止歡呼
            for (int counter = 0; counter < createdCharacter.Count; counter++)
            {
                createdCharacter[counter].StopCheer();
                //重新進入建築
                if(!createdCharacter[counter].IsInBuilding)
                {
                    // Characters not in a building get PutCharacterToTerrain(true), the opposite
                    // of the false flag used when cheering began.
                    createdCharacter[counter].PutCharacterToTerrain(true);
                }
            }
        }

        /// <summary>
        /// 取得一個角色
        /// </summary>
        /// <param name="characterType"></param>
        /// <returns></returns>
        public PartyCharacter GetACharacterByType(CharactersEnum characterType)
        {
            // Returns the first character of that type in spawn order, or null if none is in the
            // scene.
            return createdCharacter.Find(x=>x.CharacterType == characterType);
        }

        /// <summary>
        /// 是否可顯示告示牌
        /// </summary>
        /// <param name="canShow"></param>
        public void SetCanShowBillboard(bool canShow)
        {
            for(int counter = 0; counter < createdCharacter.Count; counter++)
            {
                // Applies the flag to every scene character; cheering makes the same call with
                // false.
                createdCharacter[counter].SetCanShowBillboard(canShow);
            }
        }
        #endregion
    }
}
