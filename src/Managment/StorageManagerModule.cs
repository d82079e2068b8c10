namespace LD52.Managment
{
    using LD52.Characters;
    using LD52.Utils;
    using System.Collections.Generic;
    using UnityEngine;
    /// <summary>
    /// Relays StorageModule notifications to its own observers, recording which storage number
    /// changed in LastCharacterNumber.
    /// </summary>
    public class StorageManagerModule : MonoBehaviour, IObserver, ISubject
    {
        public StorageNumber LastCharacterNumber { get; private set; }

        private List<StorageModule> _modules = new();

        private List<IObserver> _observers = new();

        private void Start()
        {
            // Only storages present at Start are tracked. Restart before this runs loops over an
            // empty list.
            var characters = FindObjectsOfType<StorageModule>();
            foreach (var character in characters)
            {
                character.Attach(this);
                this._modules.Add(character);
            }
        }

        /// <summary>
        /// Returns the first tracked storage whose config.storageNumber matches, so later
        /// duplicates are never found. On a miss, it returns false with a null module.
        /// </summary>
        public bool TryGetStorageModule(StorageNumber number, out StorageModule characterStateModule)
        {
            foreach (var characterState in this._modules)
            {
                if (characterState is not null)
                {
                    var state = characterState;
                    if (state.config.storageNumber == number)
                    {
                        characterStateModule = state;
                        return true;
                    }
                }
            }
            characterStateModule = null;
            return false;
        }

        public void Restart()
        {
            for (int i = 0; i < _modules.Count; i++)
            {
                _modules[i].Restart();
            }
        }

        // reflect that stroage state has been updated
        public void Process(ISubject subject)
        {
            var characterStateModule = subject as StorageModule;
            if (characterStateModule != null)
            {
                // Set before Notify so observers can ignore storages other than their own.
                LastCharacterNumber = characterStateModule.config.storageNumber;
                Notify();
            }
        }

        public void Attach(IObserver observer)
        {
            Debug.LogFormat("{0}: Subject: Attached an observer.", name);
            this._observers.Add(observer);
        }

        public void Detach(IObserver observer)
        {
            this._observers.Remove(observer);
            Debug.LogFormat("{0}: Subject: Detached an observer.", name);
        }
        public void Notify()
        {
            Debug.LogFormat("{0}: Subject: Notifying observers...", name);

            // Observers must not attach or detach inside Process, because changing a List while
            // enumerating it throws.
            foreach (var observer in _observers)
            {
                observer.Process(this);
            }
        }
    }
}
