using UnityEngine;

namespace DG.Tweening {
	/// <summary>
	/// Extensions used to extend DOTweenAnimation to work properly within DraveTia
	/// </summary>
	public static class DOTweenAnimationExtensions {
		/// <summary>
		/// True for T itself, derived types and implemented interfaces; false for null.
		/// </summary>
		public static bool IsSameOrSubclassOf<T>(this UnityEngine.Component t) {
			return t is T;
		}
	}
}
