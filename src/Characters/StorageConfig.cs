/*
 * Asset configuring a storage: the item types it holds, with initial and maximum amounts matched
 * by index, plus its drop radius and whether deliveries may target it.
 */
using UnityEngine;

namespace LD52.Characters
{
    [CreateAssetMenu(fileName = "StorageConfig", menuName = "ScriptableObjects/Characters/StorageConfig", order = 3)]
    public class StorageConfig : ScriptableObject
    {
        [Header("Storage")]
        public StorageNumber storageNumber = StorageNumber.Storage1;

        public StorageStateType[] storageStateTypes = new StorageStateType[2];

        /// <summary>
        /// initStorage and maxStorage need at least as many entries as storageStateTypes, which
        /// sets the number of states.
        /// </summary>
        public int[] initStorage = new int[2];

        public int[] maxStorage = new int[2] { 100, 100 };

        [Header("Delivery")]
        public float dropRadius = 1f;

        public bool availableForDelivery = true;
    }
}
