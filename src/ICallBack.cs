using System.Collections; using System.Collections.Generic; using UnityEngine.Events; public interface ICallBack { void Register(UnityAction<int,object>m_callBack); }
