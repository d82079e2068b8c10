/*
 * Unloads the carrier's own storage into the nearest storage while inside the summed drop radii.
 * On each call it moves at most one unit of each type that the target storage lists.
 */
using UnityEngine;

namespace LD52.Characters
{
    public class DeliveryModule : MonoBehaviour
    {
        public DeliveryConfig config;
        public StorageModule storageModule;

        public void Process(StorageModule nearestStorage, float nearestDistance)
        {
            if (nearestStorage != null && (nearestDistance - nearestStorage.config.dropRadius) < config.dropRadius)
            {
                for (int i = 0; i < nearestStorage.config.storageStateTypes.Length; i++)
                {
                    DropItem(nearestStorage, nearestStorage.config.storageStateTypes[i]);
                }
            }
        }

        private void DropItem(StorageModule toStorage, StorageStateType type, int amount = 1)
        {
            // TransferStorage clamps the amount, so a type the carrier lacks or the target cannot
            // fit is skipped without effect.
            StorageModule.TransferStorage(storageModule, toStorage, type, amount);
        }

        private void OnDrawGizmos()
        {
            if (config != null)
            {
                Gizmos.color = Color.blue;
                Gizmos.DrawWireSphere(transform.position, config.dropRadius);
            }
        }
    }
}
