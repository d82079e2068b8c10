/*
 * Picks up the nearest collectable when it is in reach and its item type still has room in the
 * linked storage, then tells observers. The caller supplies the nearest collectable and its
 * distance on each step. Observers read LastPickup during Notify to learn what was taken.
 */
using LD52.Items;
using LD52.Utils;
using System.Collections.Generic;
using UnityEngine;

namespace LD52.Characters
{
    public class CollectorModule : MonoBehaviour, ISubject
    {
        public CollectorConfig config;
        public StorageModule storage;

        private List<IObserver> _observers = new List<IObserver>();

        public CollectableModule LastPickup { get; private set; }

        public void Process(CollectableModule nearestCollectable, float nearestDistance)
        {
            // Reach is the sum of both radii. With distance 1.8, collectable radius 0.5 and pickup
            // radius 1, the test is 1.3 < 1, which fails, so nothing is picked up.
            if (nearestCollectable != null && (nearestDistance - nearestCollectable.config.pickupRadius) < config.pickupRadius)
            {
                // A type the storage does not hold, or one already at Max, blocks the pickup.
                if (storage.TryGetState(nearestCollectable.config.type, out StorageState state) && state.Current < state.Max)
                {
                    PickupItem(nearestCollectable);
                }
            }
        }

        private void PickupItem(CollectableModule collectable)
        {
            collectable.Consume();
            // Set before Notify so that observers see this pickup as LastPickup.
            LastPickup = collectable;

            Notify();
        }

        public void Restart()
        {
            // Clears only LastPickup; observers are not notified.
            LastPickup = null;
        }

        private void OnDrawGizmos()
        {
            Gizmos.DrawWireSphere(transform.position, config.pickupRadius);
        }


        #region ISubject Methods
        /// <summary>
        /// Methods for every ISubject to Attach, Detach and Notify its IObservers
        /// </summary>
        public void Attach(IObserver observer)
        {
            Debug.LogFormat("{0}: Subject: Attached an observer.", name);
            _observers.Add(observer);
        }

        public void Detach(IObserver observer)
        {
            // List.Remove drops only the first matching entry.
            _observers.Remove(observer);
            Debug.LogFormat("{0}: Subject: Detached an observer.", name);
        }

        public void Notify()
        {
            Debug.LogFormat("{0}: Subject: Notifying observers...", name);
            // Observers run in attach order, and an observer attached twice is called twice.
            foreach (IObserver observer in _observers)
            {
                observer.Process(this);
            }
        }
        #endregion
    }
}
