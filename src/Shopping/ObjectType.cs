using UnityEngine;

namespace Shopping
{
	/// <summary>
	/// 类型枚举
	/// </summary>
	public class ObjectType : MonoBehaviour 
	{
		/// <summary>
		/// 类型选择
		/// </summary>
		public int m_chooseType;

	}
}
