/*
 * Collects every StorageModule in the scene. At Start it subscribes to each one and keeps it in a
 * list. When any storage changes, it records that module's storageNumber as LastCharacterNumber
 * and notifies its own observers. Displays use LastCharacterNumber to filter updates and
 * TryGetStorageModule to fetch a module by its number.
 */
namespace LD52.Managment
{
    using LD52.Characters;
    using LD52.Utils;
    using System.Collections.Generic;
    using UnityEngine;
    public class StorageManagerModule : MonoBehaviour, IObserver, ISubject
    {
        public StorageNumber LastCharacterNumber { get; private set; }

        private List<StorageModule> _modules = new();

        private List<IObserver> _observers = new();

        private void Start()
        {
            var storageModules = FindObjectsOfType<StorageModule>();
            foreach (var storageModule in storageModules)
            {
                storageModule.Attach(this);
                this._modules.Add(storageModule);
            }
        }

        /// <summary>
        /// Linear search in subscription order. If several modules share a number, the first one
        /// wins. With no match it returns false and a null module.
        /// </summary>
        public bool TryGetStorageModule(StorageNumber number, out StorageModule storageModule)
        {
            foreach (var module in this._modules)
            {
                if (module is not null)
                {
                    if (module.config.storageNumber == number)
                    {
                        storageModule = module;
                        return true;
                    }
                }
            }
            storageModule = null;
            return false;
        }

        public void Restart()
        {
            // Before Start has run the list is empty, so Restart does nothing.
            for (int i = 0; i < _modules.Count; i++)
            {
                _modules[i].Restart();
            }
        }

        // reflect that stroage state has been updated
        public void Process(ISubject subject)
        {
            var storageModule = subject as StorageModule;
            if (storageModule != null)
            {
                LastCharacterNumber = storageModule.config.storageNumber;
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

            foreach (var observer in _observers)
            {
                observer.Process(this);
            }
        }
    }
}
