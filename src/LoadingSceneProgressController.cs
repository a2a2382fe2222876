/*
 * Loops the loading drum sequence. Each round hides the shared toy in one random drum and opens
 * the drums 0.2 s apart. One second later it sets IsPlayOneTime, which LoadingScene waits for and
 * which is never cleared. Drums must not be empty. With 5 drums, the flag comes 5 × 0.2 + 1 = 2 s
 * after start.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// LoadingScene进度条
/// </summary>
public class LoadingSceneProgressController : MonoBehaviour {

    public LoadingSceneDrumItem[] Drums;
    public Transform Toy;

    public bool IsPlayOneTime { get; private set; }


    void Start()
    {
        StartCoroutine(Lunch());
    }

    void Update ()
    {
	
	}

    private IEnumerator Lunch()
    {
        LoadingSceneDrumItem _item = Drums[Random.Range(0, Drums.Length)];
        Toy.transform.position = new Vector3(_item.transform.position.x, Toy.transform.position.y, Toy.transform.position.z);
        _item.Toy = Toy;


        for (int i = 0; i < Drums.Length; i++)
        {
            Drums[i].Show();

            yield return new WaitForSeconds(0.2f);
        }

        yield return new WaitForSeconds( 1);

        IsPlayOneTime = true;

        yield return new WaitForSeconds( 1);

        for (int i = 0; i < Drums.Length; i++)
        {
            Drums[i].Hide();
        }

        yield return new WaitForSeconds( 1);

        StartCoroutine(Lunch());
    }
}
