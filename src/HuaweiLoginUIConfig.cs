/*
 * A ScriptableObject asset, made from the SO/HuaweiLoginUIConfig menu, holding six Sprite
 * references set in the Inspector.
 */
using UnityEngine;

[CreateAssetMenu(fileName ="HuaweiLoginUIConfig",menuName ="SO/HuaweiLoginUIConfig")]
public class HuaweiLoginUIConfig : ScriptableObject {

    public Sprite yes;
    public Sprite no;
    public Sprite huaweiLogin;
    public Sprite visitorLogin;
    public Sprite exitContent;
    public Sprite logout;

}
