/*
 * Connects cooking tables with cooking modules and passes table changes on to the UI. At Start it
 * gathers both arrays once and subscribes to every table. Each unpaused frame it gives every
 * CookingModule its nearest active table, the distance to it and the frame time. When any table
 * notifies, the manager records it as LastCookingTable and notifies its own observers, so
 * listeners read the table from here instead of subscribing to each table.
 */
namespace LD52.Managment
{
    using LD52.Characters;
    using LD52.Utils;
    using System.Collections.Generic;
    using UnityEngine;

    public class CookingManagerModule : MonoBehaviour, ISubject, IObserver
    {
        private List<IObserver> _observers = new List<IObserver>();

        private CookingTableModule[] cookingTables;
        private CookingModule[] cookingModules;
        private bool paused;

        public CookingTableModule LastCookingTable { get; private set; }

        private void Start()
        {
            cookingTables = FindObjectsOfType<CookingTableModule>();
            cookingModules = FindObjectsOfType<CookingModule>();

            for (int i = 0; i < cookingTables.Length; i++)
            {
                cookingTables[i].Attach(this);
            }
        }

        private void Update()
        {
            if (paused)
            {
                return;
            }

            for (int i = 0; i < cookingModules.Length; i++)
            {
                CookingTableModule nearestCookingTable = null;
                // With no active table, the module receives null together with float.MaxValue.
                float nearestDistance = float.MaxValue;

                for (int j = 0; j < cookingTables.Length; j++)
                {
                    if (cookingTables[j].IsActive)
                    {
                        // The distance is measured in 2D, so z is ignored.
                        var distance = Vector2.Distance(cookingModules[i].transform.position, cookingTables[j].transform.position);
                        if (distance < nearestDistance)
                        {
                            nearestCookingTable = cookingTables[j];
                            nearestDistance = distance;
                        }
                    }
                }

                cookingModules[i].Process(nearestCookingTable, nearestDistance, Time.deltaTime);
            }
        }

        public void Restart()
        {
            // The null checks cover a Restart that arrives before Start has filled the arrays.
            if (cookingTables != null)
            {
                for (int i = 0; i < cookingTables.Length; i++)
                {
                    cookingTables[i].Restart();
                }
            }

            if (cookingModules != null)
            {
                for (int i = 0; i < cookingModules.Length; i++)
                {
                    cookingModules[i].Restart();
                }
            }
        }

        public void Process(ISubject subject)
        {
            // Subjects that are not tables are ignored. LastCookingTable keeps the most recently
            // changed table, not the nearest one.
            var module = subject as CookingTableModule;

            if (module != null)
            {
                LastCookingTable = module;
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

        // Trigger an update in each subscriber.
        public void Notify()
        {
            Debug.LogFormat("{0}: Subject: Notifying observers...", name);

            // Observers run synchronously in the order they were attached. Attaching or detaching
            // inside a callback would change the list while it is being enumerated, and List<T>
            // throws in that case.
            foreach (var observer in _observers)
            {
                observer.Process(this);
            }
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
