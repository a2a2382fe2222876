/*
 * Declares an abstract base holding three GameObject arrays and an empty virtual hook, which
 * FruitUiStore overrides with another empty body.
 */
using UnityEngine;

namespace Shopping
{
    public abstract class BaseStore
    {
        public GameObject[] m_generatorStore;
        public GameObject[] m_grids;
        public GameObject[] storePrefabs;

        public virtual void GeneratorLogicDeal()
        {

        }
    }
    public class FruitUiStore : BaseStore
    {
        public override void GeneratorLogicDeal()
        {
        }
        
    }
    
}
