/*
 * Subject that is not a component. It keeps a list of observers, and Notify calls each observer's
 * Process with this instance, in the order they were attached. State is a free integer that
 * observers can read; nothing here changes it.
 */
namespace LD52.Utils
{
    using System.Collections.Generic;
    using UnityEngine;

    public class Subject : ISubject
    {
        public int State { get; set; } = 0;

        private List<IObserver> _observers = new();

        public void Attach(IObserver observer)
        {
            Debug.Log("Subject: Attached an observer.");
            this._observers.Add(observer);
        }

        public void Detach(IObserver observer)
        {
            this._observers.Remove(observer);
            Debug.Log("Subject: Detached an observer.");
        }

        public void Notify()
        {
            Debug.Log("Subject: Notifying observers...");

            foreach (var observer in _observers)
            {
                observer.Process(this);
            }
        }
    }
}
