using UnityEngine;

//this script is for helping generator witch content will occur in ui to the transaction's store
public class UIImageManger : MonoBehaviour
{
    public Texture2D[] m_fruit;
    public Texture2D[] m_tool;
    public Texture2D[] m_decorate;
    public Texture2D[] m_snack;
    public Texture2D m_drink;
    /// <summary>
    /// The order of each sprite array must follow its enum, because the rows index it with (int) of
    /// the enum.
    /// </summary>
    public Sprite[] m_fruitSprite;
    public Sprite[] m_toolSprite;
    public Sprite[] m_decorateSprite;
    public Sprite[] m_snackSprite;
    public Sprite[] m_drinkSprite;
    public Sprite[] m_num;
    public Texture2D[] m_plasticList;
}
