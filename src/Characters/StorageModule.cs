/*
 * Holds an amount and a cap for each configured item type, and notifies observers whenever an
 * amount changes or is reset. A type is found by its position in config.storageStateTypes, and
 * that same position indexes states. When a CollectorModule sits on the same object, the storage
 * observes it and adds one unit of the last pickup's type on each notification. TransferStorage
 * moves clamped amounts between two storages, and the cooking table reads amounts through
 * TryGetState and removes ingredients with DecreaseState.
 */
using LD52.Utils;
using System.Collections.Generic;
using UnityEngine;

namespace LD52.Characters
{
    public class StorageModule : MonoBehaviour, IObserver, ISubject
    {
        public StorageConfig config;
        /// <summary>
        /// Rebuilt from config in Awake and on Restart; index i belongs to
        /// config.storageStateTypes[i].
        /// </summary>
        public StorageState[] states;

        /// <summary>
        /// Also false when the config disallows delivery, even if the object is active.
        /// </summary>
        public bool IsActive => gameObject.activeSelf && config.availableForDelivery;

        private List<IObserver> _observers = new List<IObserver>();

        private void Awake()
        {
            // Built in Awake, which Unity runs before any Start, so the states exist when
            // observers first query them.
            states = new StorageState[config.storageStateTypes.Length];
            for (int i = 0; i < states.Length; i++)
            {
                states[i] = new StorageState(config.initStorage[i], config.maxStorage[i]);
            }
        }

        private void Start()
        {
            // Subscribes to a collector on the same object so that its pickups land here.
            if (gameObject.TryGetComponent(out CollectorModule collectorModule))
            {
                collectorModule.Attach(this);
            }

            // Observers attached before this point see the initial amounts; any that attach later
            // see only the next change.
            Notify();
        }

        private void OnDestroy()
        {
            // Unsubscribes so that the collector no longer calls this storage after it is
            // destroyed.
            if (gameObject.TryGetComponent(out CollectorModule collectorModule))
            {
                collectorModule.Detach(this);
            }
        }

        /// <summary>
        /// Private, so outside code adds items only through Process or TransferStorage. A type that
        /// is not listed is ignored and no notification is sent.
        /// </summary>
        private void IncreaseState(StorageStateType type, int amount = 1)
        {
            int storageIndex = -1;
            for (int i = 0; i < config.storageStateTypes.Length; i++)
            {
                if (type == config.storageStateTypes[i])
                {
                    storageIndex = i;
                    break;
                }
            }

            if (storageIndex > -1 && storageIndex < states.Length)
            {
                // The method runs on the array element itself, so the struct change persists.
                // Amounts above Max are clamped away.
                states[storageIndex].IncreaseCurrent(amount);
                Notify();
            }
        }

        public void DecreaseState(StorageStateType type, int amount = 1)
        {
            int storageIndex = -1;
            for (int i = 0; i < config.storageStateTypes.Length; i++)
            {
                if (type == config.storageStateTypes[i])
                {
                    storageIndex = i;
                    break;
                }
            }

            if (storageIndex > -1 && storageIndex < states.Length)
            {
                // Clamped at 0, so removing more than is held leaves 0.
                states[storageIndex].DecreaseCurrent(amount);
                Notify();
            }
        }

        /// <summary>
        /// The returned state is a copy of the struct, so changing it does not touch the storage. A
        /// type that is not listed returns false along with Invalid, whose Current and Max are both
        /// -1.
        /// </summary>
        public bool TryGetState(StorageStateType type, out StorageState state)
        {
            int storageIndex = -1;
            for (int i = 0; i < config.storageStateTypes.Length; i++)
            {
                if (type == config.storageStateTypes[i])
                {
                    storageIndex = i;
                    break;
                }
            }

            if (storageIndex > -1 && storageIndex < states.Length)
            {
                state = states[storageIndex];
                return true;
            }

            state = StorageState.Invalid;
            return false;
        }

        public void Restart()
        {
            // Replaces the array with fresh amounts from config, then notifies.
            states = new StorageState[config.storageStateTypes.Length];
            for (int i = 0; i < states.Length; i++)
            {
                states[i] = new StorageState(config.initStorage[i], config.maxStorage[i]);
            }

            Notify();
        }

        /// <summary>
        /// The amount is clamped to what the source holds and the destination has room for, so
        /// asking for 5 with 2 held moves 2. Nothing moves and nobody is notified when the source
        /// has none, the destination is full, or either lacks the type.
        /// </summary>
        public static void TransferStorage(StorageModule fromStorage, StorageModule toStorage, StorageStateType type, int amount = 1)
        {
            if(fromStorage.TryGetState(type, out StorageState fromState) && toStorage.TryGetState(type, out StorageState toState))
            {
                // A negative amount clamps to 0, so nothing moves.
                int amountToTransfer = Mathf.Clamp(amount, 0, Mathf.Min(fromState.Current, toState.Max - toState.Current));
                if(amountToTransfer > 0)
                {
                    Debug.LogFormat("TransferStorage: {0} -> {1}", fromStorage.name, toStorage.name);
                    // The source is decreased first, and each storage notifies its own observers.
                    fromStorage.DecreaseState(type, amountToTransfer);
                    toStorage.IncreaseState(type, amountToTransfer);
                }
            }
        }

        private void OnDrawGizmos()
        {
            if (config != null)
            {
                Gizmos.color = Color.blue;
                Gizmos.DrawWireSphere(transform.position, config.dropRadius);
            }
        }

        #region IObserver methods
        /// <summary>
        /// Methods for every subject's update
        /// </summary>
        public void Process(ISubject subject)
        {
            // Receive update from subject.
            if (subject is CollectorModule module)
            {
                // Adds one unit per pickup notification. IncreaseCurrent clamps at Max in any
                // case.
                IncreaseState(module.LastPickup.config.type, 1);
            }
        }
        #endregion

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
            _observers.Remove(observer);
            Debug.LogFormat("{0}: Subject: Detached an observer.", name);
        }

        public void Notify()
        {
            Debug.LogFormat("{0}: Subject: Notifying observers...", name);
            // Observers run in attach order.
            foreach (IObserver observer in _observers)
            {
                observer.Process(this);
            }
        }
        #endregion
    }
}
