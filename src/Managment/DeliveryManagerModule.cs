/*
 * Each unpaused frame, gives every DeliveryModule the nearest active StorageModule and the 2D
 * distance to it. If no storage is active, it passes null and float.MaxValue. Both arrays are
 * collected once at Start.
 */
namespace LD52.Managment
{
    using LD52.Characters;
    using UnityEngine;

    public class DeliveryManagerModule : MonoBehaviour
    {
        private StorageModule[] storageModules;
        private DeliveryModule[] deliveryModules;
        private bool paused;

        private void Start()
        {
            storageModules = FindObjectsOfType<StorageModule>();
            deliveryModules = FindObjectsOfType<DeliveryModule>();
        }

        private void Update()
        {
            if (paused)
            {
                return;
            }

            for (int i = 0; i < deliveryModules.Length; i++)
            {
                StorageModule nearestStorage = null;
                float nearestDistance = float.MaxValue;

                for (int j = 0; j < storageModules.Length; j++)
                {
                    if (storageModules[j].IsActive)
                    {
                        var distance = Vector2.Distance(storageModules[j].transform.position, deliveryModules[i].transform.position);
                        if (distance < nearestDistance)
                        {
                            nearestStorage = storageModules[j];
                            nearestDistance = distance;
                        }
                    }
                }

                deliveryModules[i].Process(nearestStorage, nearestDistance);
            }
        }

        /// <summary>
        /// Left empty: this manager keeps no state of its own that needs resetting.
        /// </summary>
        public void Restart()
        {
        }

        public void Pause()
        {
            paused = true;
        }

        public void Unpause()
        {
            paused = false;
        }
    }
}
