/*
 * Keeps the party room's walls open toward the camera. The manager registers UpdateWall as the
 * camera's rotating callback and also runs it once in Start. UpdateWall snaps the camera's yaw to
 * the nearest 45 degrees and, when that snapped angle changes, finds the pillar whose
 * PillarDistance.y equals it. HideWall then shows every pillar and wall before hiding the centre
 * pillar, its two neighbour pillars and the four walls on either side, so only that group is
 * missing.
 */
using DG.Tweening;
using Party.Halloween;
using System.Collections.Generic;
using UnityEngine;

namespace Party.Halloween {
    public class HalloweenPartyPillar : MonoBehaviour {
        /// <summary>
        /// Only the y component is read, as the snapped camera angle this pillar faces.
        /// </summary>
        public Vector3 PillarDistance;

        public GameObject LeftWall;
        public GameObject RightWall;

        public HalloweenPartyPillar LeftPillar;
        public HalloweenPartyPillar RightPillar;

        // Use this for initialization
        void Start() {

        }

        // Update is called once per frame
        void Update() {

        }
    }

    public class HalloweenPartyWallManager : MonoBehaviour {

        public List<HalloweenPartyPillar> Pillars;
        public List<GameObject> Walls;

        // No rounded angle is -1, so the first update from Start always sets the walls.
        float currentCenterAngle = -1;
        float cameraAngle;
        float cameraAngleRemainder;

        // Use this for initialization
        void Start() {
            PartyCameraController.Instance.SetRotatingCallback(UpdateWall);
            UpdateWall();
        }

        public void UpdateWall() {
            cameraAngle = PartyCameraController.Instance.MainCamera.transform.eulerAngles.y;

            if (cameraAngle < 0) {
                cameraAngle += 360;
            }
            else if (cameraAngle >= 360) {
                cameraAngle -= 360;
            }

            cameraAngleRemainder = cameraAngle % 45;

            // Rounds to the nearest multiple of 45: yaw 100 has remainder 10 and gives 90, while
            // 350 has remainder 35 and gives 360, which the wrap below turns into 0. An exact 22.5
            // rounds down.
            if (cameraAngleRemainder > 22.5f) {
                cameraAngle = cameraAngle - cameraAngleRemainder + 45;
            }
            else {
                cameraAngle = cameraAngle - cameraAngleRemainder;
            }

            if (cameraAngle < 0) {
                cameraAngle += 360;
            }
            else if (cameraAngle >= 360) {
                cameraAngle -= 360;
            }

            // Comparing the snapped angle means small camera turns within the same 45-degree band
            // leave the walls untouched.
            if (currentCenterAngle != cameraAngle) {
                currentCenterAngle = cameraAngle;

                HalloweenPartyPillar centerPillar = Pillars.Find((x) => {
                    return x.PillarDistance.y == cameraAngle;
                });

                HideWall(centerPillar);
            }
        }

        /// <summary>
        /// Needs a non-null centre pillar whose LeftPillar and RightPillar are both set.
        /// </summary>
        public void HideWall(HalloweenPartyPillar centerPillar) {
            for (int i = 0; i < Pillars.Count; i++) {
                Pillars[i].gameObject.SetActive(true);
            }

            for (int i = 0; i < Walls.Count; i++) {
                Walls[i].SetActive(true);
            }

            centerPillar.gameObject.SetActive(false);
            centerPillar.LeftPillar.gameObject.SetActive(false);

            centerPillar.LeftPillar.LeftWall.SetActive(false);
            centerPillar.LeftWall.SetActive(false);

            centerPillar.RightPillar.gameObject.SetActive(false);
            centerPillar.RightPillar.RightWall.SetActive(false);
            centerPillar.RightWall.SetActive(false);
        }
    }
}
