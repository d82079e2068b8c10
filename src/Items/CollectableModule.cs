/*
 * Tracks whether a collectable is available or regenerating, and tells attached observers about
 * each change. Consume starts a countdown from config.regenerateDuration. ProcessRegenerate,
 * called each frame by a manager, lowers the countdown, notifies on every step, and reactivates
 * the collectable once the countdown is below zero. Restart clears the timer and reactivates at
 * once.
 */
namespace LD52.Items
{
    using LD52.Utils;
    using System.Collections.Generic;
    using UnityEngine;

    public class CollectableModule : MonoBehaviour, ISubject
    {
        private List<IObserver> _observers = new();

        public CollectableConfig config;

        public bool Regenerating { get; private set; }

        public float RegenerationTime { get; private set; }

        public float RegenerationPercentage
        {
            get
            {
                if(!config.regenerate)
                {
                    return 1.0f;
                }
                // Example: a duration of 10 with 7.5 seconds left gives 0.25. The last tick can
                // push the time just below zero, which gives a value slightly over 1.
                return (1 - (RegenerationTime / config.regenerateDuration));
            }
        }

        public bool IsActive => !Regenerating;

        public void Consume()
        {
            RegenerationTime = config.regenerateDuration;
            Regenerating = true;

            Notify();
        }

        void ReActivate()
        {
            Regenerating = false;

            Notify();
        }

        public void ProcessRegenerate(float dt)
        {
            // Consume sets Regenerating even when regenerate is off, and this guard then stops any
            // countdown, so such a collectable stays inactive until Restart.
            if(config.regenerate && Regenerating)
            {
                // The check runs before the decrement, so reactivation happens on the call after
                // the time first goes negative.
                if (RegenerationTime < 0)
                {
                    ReActivate();
                    return;
                }

                RegenerationTime -= dt;

                Notify();
            }
        }

        public void Restart()
        {
            RegenerationTime = 0.0f;
            ReActivate();
        }

        private void OnDrawGizmos()
        {
            // Draw a sphere at the transform's position
            if (config != null)
            {
                Gizmos.DrawWireSphere(transform.position, config.pickupRadius);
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
