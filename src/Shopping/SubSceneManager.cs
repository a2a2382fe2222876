using UnityEngine;

namespace Shopping
{
    /// <summary>
    /// Runs one supermarket visit: the party's lists to buy, the list rows, and the way out once
    /// every row is complete.
    /// </summary>
    public class SubSceneManager : Singleton<SubSceneManager>
    {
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

        private void Awake()
        {
            m_currentPartyTypeNum = CommonData.SelectedParty;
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
