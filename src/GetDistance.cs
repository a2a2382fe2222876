/*
 * Casts a ray through MainCamera's screen centre at start-up and logs the distance from this
 * object's own Camera component to each hit whose collider is named "Terrain".
 */
using UnityEngine;

public class GetDistance : MonoBehaviour
{
    public Camera MainCamera;
    void Start()
    {
        // 方法一，通过射线和摄像机的距离获得
        Ray _ray = MainCamera.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
        RaycastHit[] _hits = Physics.RaycastAll(_ray);
        if (_hits.Length > 0)
        {
            foreach (RaycastHit hit in _hits)
            {
                if (hit.collider.name == "Terrain")
                {
                    Debug.Log(Vector3.Distance(GetComponent<Camera>().transform.position, hit.point));
                }
            }
        }
    }

    void Update()
    {

    }
}
