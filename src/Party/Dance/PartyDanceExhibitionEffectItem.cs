/*
 * Tags a display object with the dance effect type it shows.
 */
using UnityEngine;

namespace Party.Dance
{
    //跳舞特效展示項目
    public class PartyDanceExhibitionEffectItem : MonoBehaviour
    {
        public PartyDanceEffectEnum DanceEffectType;
    }
}
