/*
 * Sends Toy around a closed loop through the local positions of PathPoint. Each lap takes 60 s
 * along a Catmull-Rom curve at constant speed, the toy faces slightly ahead along the path, and
 * the loop repeats forever.
 */
using DG.Tweening;
using UnityEngine;

namespace Party.BeachParty
{
    public class BeachPartyBuildingSwimmingPoolShip : MonoBehaviour
    {
        public BeachPartyBuildingSwimmingPoolToy Toy;
        public Transform[] PathPoint;

        // Start is called before the first frame update
        void Start()
        {
            Vector3[] pathVector = new Vector3[PathPoint.Length];
            for (int i = 0; i < PathPoint.Length; i++)
            {
                pathVector[i]= PathPoint[i].localPosition;
            }
            // Path resolution 10 and a look-ahead of 0.01 of the path. SetLoops(-1) repeats
            // endlessly.
            Toy.transform.DOLocalPath(pathVector, 60f, PathType.CatmullRom, PathMode.Full3D, 10).SetLookAt(0.01f).SetEase(Ease.Linear).SetLoops(-1);

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
