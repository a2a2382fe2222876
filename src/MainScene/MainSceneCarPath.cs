/*
 * Holds a list of path-point Transforms set in the Inspector; it has no behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MainScene
{
    public class MainSceneCarPath : MonoBehaviour
    {
        public List<Transform> PathPoints;

        void Start()
        {
        }

        void Update()
        {
        }
    }
}
