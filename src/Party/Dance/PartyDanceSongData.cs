using System;
using System.Collections.Generic;
using UnityEngine;

namespace Party.Dance
{
    /// <summary>
    /// 歌曲資料: the song, its notes and the camera moves along it.
    /// </summary>
    [Serializable]
    public class PartyDanceSongData
    {
        /// <summary>
        /// 歌曲
        /// </summary>
        public AudioClip Song;

        /// <summary>
        /// 音符, in time order
        /// </summary>
        public List<SongNodeInfo> SongNodes;

        /// <summary>
        /// 攝影機移動, in time order
        /// </summary>
        public List<CameraNodeInfo> CameraNodes;

        /// <summary>
        /// The song's clip.
        /// </summary>
        public AudioClip GetSong()
        {
            return Song;
        }

        /// <summary>
        /// One note: when it shows, which button, how long its ring runs and whether a drag goes
        /// end to start.
        /// </summary>
        [Serializable]
        public class SongNodeInfo
        {
            public float TimeNode;
            public PartyDanceButtonEnum ButtonType;
            public float ShowTime;
            public bool IsReverse;
        }

        /// <summary>
        /// One camera move: when it starts, where to, its Euler angles and how long it takes.
        /// </summary>
        [Serializable]
        public class CameraNodeInfo
        {
            public float TimeNode;
            public Vector3 TargetPosition;
            public Vector3 TargetRotation;
            public float SwitchTime;
        }
    }
}
