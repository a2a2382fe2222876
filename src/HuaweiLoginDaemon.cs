/*
 * On Awake, if BabySystem.IsHuaweiInternationalApp is true, destroys every welcome object and
 * shows the login panel; otherwise it activates the welcome objects and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class HuaweiLoginDaemon : MonoBehaviour
{
    [SerializeField]
    HuaweiLoginPanel _panel;
    [SerializeField]
    GameObject[] _welcomeObjects;

    void Awake()
    {
        if(BabySystem.IsHuaweiInternationalApp)
        {
            foreach (GameObject go in _welcomeObjects)
                Destroy(go);

            _panel.gameObject.SetActive(true);
        }
        else
        {
            foreach (GameObject go in _welcomeObjects)
                go.SetActive(true);

            Destroy(_panel.gameObject);
        }
    }
}
