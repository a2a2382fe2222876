using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DraveTia {
	/// <summary>
	/// 贝塞尔曲线
	/// </summary>
	[ExecuteInEditMode]
	public class BezierCurve : MonoBehaviour {
		/// <summary>
		/// 分割点之间连线的种类;
		/// </summary>
		public enum ConnectionType {
			/// <summary>
			/// 不采用
			/// </summary>
			None,
			/// <summary>
			/// 分割点的出把手和入把手成一直线
			/// </summary>
			Linked,
			/// <summary>
			/// 分割点的出把手和入把手的方向不同
			/// </summary>
			UnLinked
		}

		/// <summary>
		/// 解像度 X 点(Point/Meter)
		/// </summary>
		public enum ResFactor {
			/// <summary>
			/// 非常低
			/// </summary>
			VeryPoor = 3
			,
			/// <summary>
			/// 低
			/// </summary>
			Poor = 5
			,
			/// <summary>
			/// 正常
			/// </summary>
			Normal = 10
			,
			/// <summary>
			/// 高
			/// </summary>
			High = 20
			,
			/// <summary>
			/// 非常高
			/// </summary>
			VeryHigh = 30
		}

		/// <summary>
		/// 贝塞尔曲线分割点.
		/// </summary>
		/// <remarks>
		/// <para>将曲线用分割点来分割.</para>
		/// <para>每个分割点有一个出把手和一个入把手.  出把手和入把手有连线》</para>
		/// </remarks>
		[Serializable]
		public class BezierCurveNode {
			/// <summary>
			/// 绘制曲线时，出把手和入把手所遵循的方式
			/// </summary>
			public ConnectionType type;
			/// <summary>
			/// 分割点
			/// </summary>
			public Vector3 origin;
			/// <summary>
			///  出把手相对于分割点的向量
			/// </summary>
			public Vector3 handle0;
			/// <summary>
			///  入把手相对于分割点的向量
			/// </summary>
			public Vector3 handle1;
		}

		[SerializeField, HideInInspector]
		private bool isClosedLoop;
		/// <summary>
		/// 采用闭环曲线
		/// </summary>
		public bool IsClosedLoop {
			get { return isClosedLoop; }
			set {
				isClosedLoop = value;
				dirty = true;
			}
		}

		[HideInInspector, SerializeField]
		private List<BezierCurveNode> nodes = new List<BezierCurveNode>();
		[SerializeField, HideInInspector]
		ResFactor resolutionFactor = ResFactor.Normal;
		/// <summary>
		/// 曲线的解像度设置
		/// </summary>
		public ResFactor ResolutionFactor {
			get { return resolutionFactor; }
			set {
				resolutionFactor = value;
				dirty = true;
			}
		}

		float[] cachedLengths;
		bool dirty;

		[SerializeField, HideInInspector]
		private bool applyRootTransform = true;
		/// <summary>
		/// 计算时采用transform的旋转和缩放
		/// </summary>
		public bool ApplyRootTransform {
			get { return applyRootTransform; }
			// Does not set dirty: cached lengths are measured on node coordinates before the curve
			// matrix, so they do not depend on this setting.
			set { applyRootTransform = value; }
		}

		Vector3[] cacheVectors = new Vector3[4];

		/// <summary>
		/// 绘制曲线的颜色
		/// </summary>
		public Color debugColor = Color.white;
		/// <summary>
		/// 永远绘制曲线
		/// </summary>
		public bool alwaysDrawCurve = true;

		/// <summary>
		/// 曲线的总长度，必要时重新计算每段曲线的长度.
		/// </summary>
		public float CurveLength {
			get {
				UpdateCurveDataIfNecessary();
				return cachedLengths[cachedLengths.Length - 1];
			}
		}

		/// <summary>
		/// 分割点数量
		/// </summary>
		public int NodeCount { get { return nodes.Count; } }

		/// <summary>
		/// 检索指定的分割点
		/// </summary>
		/// <param name="n"></param>
		public BezierCurveNode this[int n] { get { return nodes[n]; } }

		/// <summary>
		/// Gets the index of the specific node
		/// </summary>
		/// <returns>The index.</returns>
		/// <param name="n">The 'n'th BezierCurveNode.</param>
		public int IndexOf(BezierCurveNode n) { return nodes.IndexOf(n); }

		/// <summary>
		/// 更新每段曲线的长度
		/// </summary>
		public void UpdateCurveData() {
			if (nodes.Count < 2) {
				// One zero slot keeps CurveLength returning 0 instead of reading an empty array.
				cachedLengths = new float[1];
				return;
			}

			// Layout: slots 0..Length-2 hold per-segment lengths and the last slot holds the
			// total. Open, 4 nodes: 3 segments plus total = 4 slots. Closed: 4 segments plus total
			// = 5 slots.
			int cachedLength = GetCachedLength();

			cachedLengths = new float[cachedLength];

			for (int i = 0; i < cachedLength - 1; i++) {
				float length = 0f;
				// Only reachable when the loop is closed, since only then is the array one longer
				// than the node count; this segment runs from the last node back to node 0.
				if (i == nodes.Count - 1) {
					length = GetLengthBetweenNodes(nodes[i], nodes[0], resolutionFactor);
				} else {
					length = GetLengthBetweenNodes(nodes[i], nodes[i + 1], resolutionFactor);
				}

				cachedLengths[i] = length;
				cachedLengths[cachedLengths.Length - 1] += length;
			}

			dirty = false;
		}

		/// <summary>
		/// 如果设定的分割点 跟 曲线的分割点发生了变化
		/// </summary>
		/// <remarks>
		/// <para>重新计算曲线的每段长度</para>
		/// </remarks>
		public void UpdateCurveDataIfNecessary() {
			if (cachedLengths == null || dirty) {
				UpdateCurveData();
			}
		}

		/// <summary>
		/// Calculates the total length of this curve at the given resolution.
		/// </summary>
		/// <param name="res"><see cref="ResFactor"/> to use for calculating this length at.</param>
		/// <returns>The curve length.</returns>
		public float CalculateCurveLength(ResFactor res) {
			// Computed from scratch at the given resolution; it neither reads nor updates
			// cachedLengths.
			float length = 0f;
			if (nodes != null && nodes.Count > 1) {
				var first = nodes[0];
				for (int i = 1; i < nodes.Count; i++) {
					var next = nodes[i];
					length += GetLengthBetweenNodes(first, next, res);
					first = next;
				}
				if (isClosedLoop) {
					first = nodes[nodes.Count - 1];
					var next = nodes[0];
					length += GetLengthBetweenNodes(first, next, res);
				}
			}

			return length;
		}

		/// <summary>
		/// 计算出在曲线上的坐标
		/// </summary>
		/// <returns>The vector.</returns>
		/// <param name="t">[0,1] 平均分割曲线的位置的参数，即最左边的t为0 , 最右边的t为1</param>
		public Vector3 GetVector(float t) {
			if (nodes.Count < 2 || CurveLength == 0f) { return transform.position; }

			// 将t正常化 , 此为曲线为closed曲线的情况
			if (isClosedLoop) {
				// Wraps t into [0,1] for a loop. Exactly 1 is kept, so t = 1 gives the end of the
				// closing segment.
				while (t < 0f || t > 1f) {
					if (t < 0f) {
						t += 1f;
					}
					else if (t > 1f) {
						t -= 1f;
					}
				}
			}
			// 将t正常化 , 此为曲线为不是closed曲线的情况
			else {
				t = Mathf.Clamp01(t);
			}

			Matrix4x4 curveMatrix = GetCurveMatrix();

			// 距离t最近的距离
			float distance = t * CurveLength;
			float accLength = 0f;
			// Stops before the last slot, which holds the total, not a segment.
			for (int i = 0; i <= cachedLengths.Length - 2; i++) {
				float length = cachedLengths[i];

				// add a magic number due to accuracy
				if (accLength + length + 0.005f >= distance) {
					// 求出在分割点cachedLengths[i] ~ cachedLengths[i + 1] 之间的时间t (0则为曲线的端点，1则为曲线的外端点)
					// A segment too short to be sampled has length 0; its start stands for it.
					t = length > 0f ? (distance - accLength) / length : 0f;

					BezierCurveNode n0 = nodes[i];
					// Wraps to node 0 for the closing segment of a loop.
					BezierCurveNode n1 = i == nodes.Count - 1 ? nodes[0] : nodes[i + 1];

					int vecLen = GetVectorsBetweenNodes(cacheVectors, n0, n1);
					Vector4 curvedVec = GetCurvedVector(cacheVectors, vecLen, t);
					// w = 1 so the matrix applies translation as well as rotation and scale.
					curvedVec.w = 1f;

					curvedVec = curveMatrix * curvedVec;
					return curvedVec;
				}
				accLength += length;
			}
			return transform.position;
		}

		/// <summary>
		/// 添加分割点
		/// </summary>
		/// <param name="node"> 添加的分割点 . 默认为 null </param>
		/// <returns> 添加的分割点 </returns>
		/// <remarks>
		/// <para> 添加后，曲线会重新计算 </para>
		/// </remarks>
		public BezierCurveNode AddNode(BezierCurveNode node = null) {
			if (node == null) {
				node = new BezierCurveNode();
			}
			nodes.Add(node);
			dirty = true;
			return node;
		}

		/// <summary>
		/// 根据序号移除分割点
		/// </summary>
		/// <param name="index">  移除的分割点的序号 </param>
		/// <remarks>
		/// <para> 移除后，曲线会重新计算 </para>
		/// </remarks>
		public void RemoveNode(int index) {
			nodes.RemoveAt(index);
			dirty = true;
		}

		/// <summary>
		/// 移除分割点
		/// </summary>
		/// <param name="node"> 移除的分割点 </param>
		/// <remarks>
		/// <para> 移除后，曲线会重新计算 </para>
		/// </remarks>
		public void RemoveNode(BezierCurveNode node) {
			// A node not in the list gives -1, which RemoveAt rejects with
			// ArgumentOutOfRangeException.
			var idx = nodes.IndexOf(node);
			RemoveNode(idx);
		}

		/// <summary>
		/// 返回曲线的矩阵
		/// </summary>
		public Matrix4x4 GetCurveMatrix() {
			if (ApplyRootTransform) {
				return Matrix4x4.TRS(transform.position, transform.rotation, transform.lossyScale);
			} else {
				return Matrix4x4.TRS(transform.position, Quaternion.identity, Vector3.one);
			}
		}

		/// <summary>
		/// 返回分割点坐标的世界坐标
		/// </summary>
		/// <returns></returns>
		public Vector3 ActualPositionByNodeOrigin(Vector3 origin) {
			var point = (Vector4)origin;
			point.w = 1f;
			return GetCurveMatrix() * point;
		}

		/// <summary>
		/// 绘制曲线
		/// </summary>
		void OnDrawGizmos() {
			if (!alwaysDrawCurve) { return; }
			DrawCurveLine();
		}

		void OnDrawGizmosSelected() {
			// Skips here when the curve is always drawn, so it is not drawn twice while selected.
			if (alwaysDrawCurve) { return; }
			DrawCurveLine();
		}

		void DrawCurveLine() {
			UpdateCurveDataIfNecessary();

			Gizmos.color = debugColor;

			// 100 lines at equal arc-length steps, since GetVector spaces t by distance.
			int segCount = 100;

			var from = GetVector(0f);
			for (int i = 1; i <= segCount; i++) {
				Vector3 to = GetVector((i * 1f) / segCount);
				Gizmos.DrawLine(from, to);
				from = to;
			}
		}

		/// <summary>
		/// 缓存长度数组的大小
		/// </summary>
		/// <returns></returns>
		private int GetCachedLength() {
			var l = nodes.Count;
			if (isClosedLoop) { l++; }

			return l;
		}

		/// <summary>
		/// 唤醒
		/// </summary>
		void Awake() {
			// Builds the cache on load; with ExecuteInEditMode this also runs in the editor.
			UpdateCurveDataIfNecessary();
		}

		/// <summary>
		/// 计算贝塞尔曲线的点
		/// </summary>
		/// <param name="f">点的幅度</param>
		/// <param name="n">控制点的个数</param>
		/// <param name="i"> 点的序号 ( 0 <= i <= n - 1 )</param>
		/// <param name="t">[0,1] 平均分割曲线的位置的参数，即最左边的t为0 , 最右边的t为1</param>
		public static float CalcBezier(float f, int n, int i, float t) {
			// Bernstein term C(n,i)(1-t)^(n-i)t^i scaled by one coordinate f.
			return Binominal(n, i) * f * Mathf.Pow(1 - t, n - i) * Mathf.Pow(t, i);
		}

		/// <summary>
		/// 计算出2个分割点之间的曲线长度
		/// </summary>
		/// <param name="n0">第一个分割点</param>
		/// <param name="n1">第二个分割点</param>
		/// <param name="resFactor">解像度</param>
		/// <returns></returns>
		public static float GetLengthBetweenNodes(BezierCurveNode n0, BezierCurveNode n1, ResFactor resFactor) {
			float length = 0f;
			var vecs = new Vector3[4];

			int vecLen = GetVectorsBetweenNodes(vecs, n0, n1);
			// Sample count is the control polygon length times the factor, truncated. Example:
			// polygon 2.5 at Normal (10) gives 25 samples. A polygon shorter than 1/factor gives 0
			// samples, so the loop below never runs and the segment length is 0.
			int res = GetResolution(vecs, vecLen, (int)resFactor);

			// start by first index
			Vector3 prevVec = GetCurvedVector(vecs, vecLen, 0f);
			for(int i = 1; i <= res; i++) {
				Vector3 nowVec = GetCurvedVector(vecs, vecLen, (i * 1f) / res);
		
				length += ( nowVec - prevVec ).magnitude;
				prevVec = nowVec;
			}

			return length;
		}

		/// <summary>
		/// 计算曲线的解像度
		/// </summary>
		/// <remarks>
		/// <para>用曲线的控制点之间的连线长度，乘以解像度设置的倍数</para>
		/// <para>就是曲线的解像度。</para>
		/// <para>目前，所有的曲线都是以同一个解像度设置在绘制的。</para>
		/// </remarks>
		/// <returns>曲线的解像度</returns>
		/// <param name="vecs">控制点的數組</param>
		/// <param name="len">控制点的數目</param>
		/// <param name="resFactor">解像度</param>
		static int GetResolution(Vector3[] vecs, int len, int resFactor) {
			float resolution = 0f;
			for(int i = 0; i < len - 1; i++) {
				resolution += ( vecs[i + 1] - vecs[i] ).magnitude;
			}
			resolution *= resFactor;

			return (int)resolution;
		}

		/// <summary>
		/// 计算2个分割点之间的控制点
		/// </summary>
		/// <param name="n0">一个分割点</param>
		/// <param name="n1">一个分割点</param>
		/// <param name="vecs">所有的控制点</param>
		/// <returns> 控制点的数目 </returns>
		static int GetVectorsBetweenNodes(Vector3[] vecs, BezierCurveNode n0, BezierCurveNode n1) {
			// must exactly equals 4
			if (vecs.Length < 4) { throw new ArgumentException("the vecs's length must exactly equals 4"); }

			int len = 0;

			// Nodes of type None add no handle, so the segment degree drops. Both None gives a
			// straight line (2 points), one None gives a quadratic (3), neither gives a cubic (4).
			// The start node contributes handle1 and the end node handle0, each offset from its
			// origin.
			vecs[len++] = n0.origin;
			if (n0.type != ConnectionType.None) {
				vecs[len++] = n0.handle1 + n0.origin;
			}
			if (n1.type != ConnectionType.None) {
				vecs[len++] = n1.handle0 + n1.origin;
			}
			vecs[len++] = n1.origin;

			return len;
		}

		/// <summary>
		/// 获取曲线上指定点的坐标
		/// </summary>
		/// <param name="vecs">控制点的集合</param>
		/// <param name="len">控制点的数目</param>
		/// <param name="time">
		/// 在曲线上的参数.
		/// time = 0 为这段曲线的起始点.
		/// time = 1 为这段曲线的结束点.
		/// </param>
		/// <returns>曲线的点的坐标</returns>
		static Vector3 GetCurvedVector(Vector3[] vecs, int len, float time) {
			// normalize the time
			if (time < 0f) {
				time = 0f;
			}
			else if (time > 1f) {
				time = 1f;
			}

			float x = 0f, y = 0f, z = 0f;

			// len - 1 is n in the time calcuration
			int n = len - 1;

			for (int i = 0; i <= n; i++) {
				Vector3 vec = vecs[i];
				x += CalcBezier(vec.x, n, i, time);
				y += CalcBezier(vec.y, n, i, time);
				z += CalcBezier(vec.z, n, i, time);
			}
			return new Vector3(x, y, z);
		}

		/// <summary>
		/// 通过二项式计算出排列和组合
		/// </summary>
		/// <param name="n"></param>
		/// <param name="k"></param>
		/// <returns></returns>
		private static int Binominal(int n, int k) {
			if (n < 0) {
				throw new System.ArgumentException("n");
			}

			if (n < k) {
				throw new System.ArgumentException("k");
			}

			int n_k = n - k;
			int max = Math.Max(k, n_k);
			int min = Math.Min(k, n_k);

			// n!/(max!·min!) without the full n!. Example n=3, k=1: Factorial(3,2)=3,
			// Factorial(1)=1, result 3.
			return Factorial(n, max) / Factorial(min);
		}

		/// <summary>
		/// 计算组合
		/// </summary>
		/// <param name="n">排列数目</param>
		/// <param name="cut">cut = 起始点的序号, n 为 cut = 终端点的序号</param>
		/// <returns></returns>
		private static int Factorial(int n, int cut = 1) {
			if (n == 0) {
				return 1;
			}

			if (cut < 1) { cut = 1; }
			if (cut > n) {
				throw new System.ArgumentException("cut");
			}

			if (n == cut) {
				return 1;
			}

			// Product n·(n-1)·…·(cut+1). It returns 1 when n equals cut or n is 0.
			return n * Factorial(n - 1, cut);
		}
	}
}
