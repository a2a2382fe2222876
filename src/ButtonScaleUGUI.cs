using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

[AddComponentMenu( "UGUI/Interaction/Button Scale" )]
public class ButtonScaleUGUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /** Object to be scaled */
    public RectTransform tweenTarget;

    /// <summary>
    /// Captured in Start, so any scale set later by other code is overwritten on release.
    /// </summary>
    private Vector3 originalScale;

    /** scale to be tweened to while pressed */
    public Vector3 pressed = new Vector3( 1.05f, 1.05f, 1.05f );
    /** duration of the tween */
    public float duration = 0.01f;


    // Use this for initialization
    void Start () 
    {
        if ( tweenTarget == null )
        {
            tweenTarget = GetComponent<RectTransform>( );
        }
        originalScale = tweenTarget.localScale;
    }
	
	// Update is called once per frame
	void Update () {
        
	}

    public void OnPointerDown ( PointerEventData eventData )
    {
        // Each press starts a new tween without killing the running one, so quick taps overlap
        // tweens on the same transform.
        tweenTarget.transform.DOScale( pressed, duration ).SetEase( Ease.Linear );
    }

    public void OnPointerUp ( PointerEventData eventData )
    {
        tweenTarget.transform.DOScale( originalScale, duration ).SetEase( Ease.Linear );
    }
}
