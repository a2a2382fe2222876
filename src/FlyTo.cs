/*
 * Moves a given transform along preset DOTween paths: into a bag, into a basket, or out of the
 * shop while walking. Start copies the scene positions of the waypoint transforms into the Vector3
 * arrays, so the move methods use positions captured once at startup. Each call overwrites the
 * shared m_originScale and m_target fields, and on the leave path Process turns the walker toward
 * its next waypoint.
 */
using UnityEngine;

using UnityEngine.Events;



using DG.Tweening;

using System.Linq;

public class FlyTo : MonoBehaviour

{

	public Animator m_bag;

	//路径节点

	public Vector3[] m_pos;

	public Vector3[] m_packetPos;

	public Vector3[] m_basketPos;

	public Vector3[] m_leavePos;

	public Vector3[] m_nextToPos;

	//路径节点

	public Transform[] m_transform;

	public Transform[] m_packetTransform;

	public Transform[] m_basketTransform;

	public Transform[] m_nextToTransform;

	public Transform[] m_leaveSShopingTransform;

	//到达点

	public Transform m_endPosition;

	public DOTweenPath m_leavePath;

	//原始scale

	Vector3 m_originScale;

	public Transform m_target;

	void Start ()

	{
		// Each position array must be at least as long as its transform array, or this loop
		// throws; later moves of these transforms in the scene are not picked up.
		for (int i = 0; i < m_transform.Length; i++)

		{

			m_pos[i] = m_transform[i].position;

		}


		for (int i = 0; i < m_packetTransform.Length; i++)

		{

			m_packetPos[i] = m_packetTransform[i].position;

		}


		for (int i = 0; i < m_basketTransform.Length; i++)

		{

			m_basketPos[i] = m_basketTransform[i].position;

		}

		for (int i = 0; i < m_nextToTransform.Length; i++)

		{

			m_nextToPos[i] = m_nextToTransform[i].position;

		}


		// The leave route is read from the DOTweenPath component's waypoints rather than from
		// transforms.
		m_leavePos=m_leavePath.wps.ToArray();

	} 

	/// <summary>
	/// 到达塑料袋
	/// </summary>
	/// <param name="m_target">Target.</param>
	/// <param name="m_callBack">回调.</param>
	/// <param name="delay">延迟</param>
	public void DoPathMoveTarget (Transform m_target, UnityAction m_callBack, float delay = 0)

	{
		// Timeline with delay 0: the bag opens at 1 s, the path ends at 1.2 s, the shrink to 45%
		// ends at 1.5 s, and the final move to m_endPosition ends at 1.7 s, when the callback
		// runs.
		m_originScale = m_target.localScale;

		DOVirtual.DelayedCall (1+delay, () => {
			m_bag.CrossFade("打开",0.2f);
		
		});
		m_target.DOScale (m_originScale*0.45f, 1.5f).SetEase (Ease.Linear).SetDelay(delay).OnComplete(()=>{
			SoundPlayManager.PlayEffectSound(PartyEffectSounds.飞入袋子);
		}); 

		m_target.DOPath(m_pos, 1.2f, PathType.Linear, PathMode.Full3D, 10, Color.red).SetEase(Ease.Linear).SetDelay(delay).OnComplete(()=>{
				m_target.DOMove(m_endPosition.position,0.5f).SetEase (Ease.Linear).OnComplete(() => {
					m_callBack.Invoke ();

			});

		});




	}


	/// <summary>
	/// 到达塑料袋
	/// </summary>
	/// <param name="m_target">Target.</param>
	/// <param name="m_callBack">回调.</param>
	/// <param name="delay">延迟</param>
	public void DoPathMovePacket (Transform m_target, UnityAction m_callBack, float delay = 0)

	{

		m_originScale = m_target.localScale;
		DOVirtual.DelayedCall (0.2f+delay, () => {
			m_bag.CrossFade("打开",0.2f);

		});
		// The shrink lasts 1.5 s, but the path and final move take only 1.1 s, so the callback and
		// deactivation come before the shrink finishes.
		m_target.DOScale (m_originScale*0.45f, 1.5f).SetEase (Ease.Linear).SetDelay(delay); 

		m_target.DOPath(m_packetPos, 0.6f, PathType.Linear, PathMode.Full3D, 10, Color.red).
		SetEase(Ease.Linear).SetDelay(delay)
			.OnComplete(()=>{
				
				m_target.DOMove(m_endPosition.position,0.5f).SetEase (Ease.Linear).OnComplete(() => {
					m_callBack.Invoke ();
					m_target.gameObject.SetActive(false);
				});

			});


	}






	/// <summary>
	/// 丢到篮子中
	/// </summary>
	/// <param name="m_target">需要移动的目标物体</param>
	public void DoPathToTargetBasket(Transform m_target, UnityAction m_callBack, float delay = 0f)
	{
		m_originScale = m_target.localScale;
		SoundPlayManager.PlayEffectSound (PartyEffectSounds.放道具);
		// Only the scale waits for delay; the path starts at once and runs for 2 s before the
		// callback fires.
		m_target.DOScale(m_originScale * 0.4f, 1.0f).SetDelay(delay).SetEase(Ease.Linear);
		m_target.DOPath (m_basketPos, 2, PathType.Linear, PathMode.Full3D, 4, Color.red).SetEase (Ease.Linear).OnComplete (() => {
			
			m_callBack.Invoke();
		});


	}



	/// <summary>
	/// 离开购物中心
	/// </summary>
	/// <param name="m_target">需要移动的目标物体</param>
	public void LeaveShopping(Transform m_target, UnityAction m_callBack, float delay = 0.8f)
	{
		Sequence tween = DOTween.Sequence();
		// Stored so that Process, which is called from the waypoint event, knows which object to
		// turn.
		this.m_target = m_target;
		m_target.DORotate (new Vector3 (0,80,0), 0.8f, RotateMode.Fast);
		m_target.GetComponent<Animator>().Play (ConstantTag.characterWalk);
		m_target.DOPath (m_leavePos, 2.4f, PathType.Linear, PathMode.Full3D, 10, Color.red).SetEase (Ease.Linear).SetDelay(delay).OnWaypointChange(Process).OnComplete (()=> {
			
			m_callBack.Invoke();

		});

	}

	/// <summary>
	/// 走向另一个不塑料袋物体
	/// </summary>
	/// <param name="m_target">Target.</param>
	/// <param name="m_callBack">回调.</param>
	/// <param name="delay">延迟</param>
	public void ToNextPlace(Transform m_target,UnityAction m_callBack, float delay = 0.8f)
	{
		this.m_target = m_target;
		m_target.GetComponent<Animator>().Play (ConstantTag.characterWalk);
		Sequence tween = DOTween.Sequence ();

		tween.Append(m_target.DORotate (new Vector3 (0,-10,0), 0.8f, RotateMode.Fast).SetEase(Ease.Linear));
		// The sequence takes 2.8 s: a 0.8 s turn, a 1.4 s walk to the second next-to position, a
		// 0.6 s turn, and then the idle animation.
		tween.Append(m_target.DOMove (m_nextToPos[1], 1.4f).SetEase(Ease.Linear));
		tween.Append(m_target.DORotate (new Vector3 (0,110,0), 0.6f, RotateMode.Fast).SetEase(Ease.Linear)).SetDelay(0);
		tween.AppendCallback (() => {
			m_target.GetComponent<Animator>().Play (ConstantTag.characterIdle);

		});

	}



	void Process(int index)
	{
		index++;
		// Looks one waypoint ahead: reaching waypoint 0 turns the walker toward m_leavePos[1];
		// from waypoint 3 onward the index stays at 3, so m_leavePos needs at least four entries.
		index = Mathf.Clamp (index, 0, 3);

		m_target.DOLookAt (m_leavePos [index], 0.6f).SetEase (Ease.Linear);

	}

}
