/*
 * Lets the cook work a cooking table on each step while inside the summed interaction radii, and
 * reports whether cooking happened. IsRunning is reset on every call, so it reflects only the
 * latest Process. CharacterVisualModule reads it to choose the cooking animation.
 */
using LD52.Utils;
using System.Collections.Generic;
using UnityEngine;

namespace LD52.Characters
{
    public class CookingModule : MonoBehaviour, ISubject
    {
        public CookingConfig config;

        public bool IsActive => gameObject.activeSelf;

        public bool IsRunning { get; private set; } = false;

        private List<IObserver> _observers = new List<IObserver>();

        public void Process(CookingTableModule module, float distance, float dt)
        {
            // Cleared first, so a missing or out-of-reach table leaves it false.
            IsRunning = false;
            // With an own radius of 0.5 and a table radius of 1, a distance of 1.4 gives 0.4 <
            // 0.5, which is in reach.
            if (module != null && (distance - module.config.interactionRadius) < config.interactionRadius)
            {
                // True while the table starts, advances or finishes a dish; false when the table
                // has nothing it can cook.
                IsRunning = module.TryProcessFoodOrder(dt);
            }
        }

        public void Restart()
        {

        }

        private void OnDrawGizmos()
        {
            // Skips drawing when no config is assigned, so the editor gizmo does not fail.
            if (config != null)
            {
                Gizmos.color = Color.red;
                Gizmos.DrawWireSphere(transform.position, config.interactionRadius);
            }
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
            _observers.Remove(observer);
            Debug.LogFormat("{0}: Subject: Detached an observer.", name);
        }

        public void Notify()
        {
            Debug.LogFormat("{0}: Subject: Notifying observers...", name);
            foreach (IObserver observer in _observers)
            {
                observer.Process(this);
            }
        }
        #endregion
    }
}
