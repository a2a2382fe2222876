using System.Collections.Generic;
using UnityEngine;

namespace Shopping
{
    /// <summary>
    /// Runs one supermarket visit: the party's lists to buy, the list rows, and the way out once
    /// every row is complete.
    /// </summary>
    public class SubSceneManager : Singleton<SubSceneManager>
    {
        /// <summary>
        /// Each party's lists to buy. Drinks have no list row: they are bought with the rest.
        /// </summary>
        public static readonly Dictionary<PartyTypeEnum, (FruitType[] Fruit, SnackType[] Snack, ToyType[] Toy, DecorateType[] Decorate, Beverage[] Beverage)> m_partyLists = new Dictionary<PartyTypeEnum, (FruitType[], SnackType[], ToyType[], DecorateType[], Beverage[])>
        {
            { PartyTypeEnum.沙滩派对, (new[] { FruitType.西瓜, FruitType.柠檬 }, new[] { SnackType.零食1 }, new[] { ToyType.玩具1, ToyType.玩具2 }, new[] { DecorateType.沙滩装饰1, DecorateType.气球 }, new[] { Beverage.饮料 }) },
            { PartyTypeEnum.万圣节派对, (new[] { FruitType.苹果, FruitType.葡萄 }, new[] { SnackType.零食2, SnackType.零食3 }, new[] { ToyType.玩具3 }, new[] { DecorateType.万圣节装饰1, DecorateType.万圣节装饰2 }, new[] { Beverage.饮料 }) },
        };
        /// <summary>The party being shopped for.</summary>
        public PartyTypeEnum m_currentPartyTypeNum;
        /// <summary>Set when the character leaves the aisle; the walk stops.</summary>
        public bool isEnterSeocondScene;
        /// <summary>The lists to buy.</summary>
        public FruitType[] m_fruitTypeArray = new FruitType[0];
        public SnackType[] m_snackTypeArray = new SnackType[0];
        public ToyType[] m_toyTypeArray = new ToyType[0];
        public DecorateType[] m_decorateTypeArray = new DecorateType[0];
        public Beverage[] m_beverageArray = new Beverage[0];
        /// <summary>The player character.</summary>
        public PlayerControl m_playerControl;
        /// <summary>The fruit being dragged.</summary>
        public GameObject m_targetPoint;
        /// <summary>The item pictures, in enum order.</summary>
        public UIImageManger m_imageManager;
        /// <summary>The list rows; a picked shelf item names its row by index.</summary>
        public BaseSlider[] m_sliders;
        private int m_rowNum;

        /// <summary>
        /// Takes the lists of the party being shopped for; a party without lists buys nothing.
        /// </summary>
        private void Awake()
        {
            m_currentPartyTypeNum = CommonData.SelectedParty;
            if (m_partyLists.ContainsKey(m_currentPartyTypeNum))
            {
                var _list = m_partyLists[m_currentPartyTypeNum];
                m_fruitTypeArray = _list.Fruit;
                m_snackTypeArray = _list.Snack;
                m_toyTypeArray = _list.Toy;
                m_decorateTypeArray = _list.Decorate;
                m_beverageArray = _list.Beverage;
            }
        }

        private void Start()
        {
            CurverManager.Instance.OnInitial();
            foreach (BaseSlider _slider in m_sliders)
            {
                _slider.EnterState();
                if (_slider.m_length > 0)
                {
                    m_rowNum++;
                    _slider.m_completeAction = RowComplete;
                }
                else
                {
                    _slider.gameObject.SetActive(false);
                }
            }
            foreach (ItemCallBack _item in FindObjectsOfType<ItemCallBack>())
            {
                _item.Register((row, type) => m_sliders[row].RefreshStage(type));
            }
        }

        /// <summary>
        /// The last complete row ends the visit: the character leaves, the purchases are handed on
        /// and the town loads.
        /// </summary>
        private void RowComplete()
        {
            if (--m_rowNum > 0)
            {
                return;
            }
            isEnterSeocondScene = true;
            GetComponent<FlyTo>().LeaveShopping(m_playerControl.m_currentPlayer.transform, () =>
            {
                GetComponent<DataProcess>().PurchaseMessageProcess();
                CommonData.IsBackFromSuperMarket = true;
                LoadingScene.Load(ProjectSceneEnum.主场景);
            });
        }
    }
}
