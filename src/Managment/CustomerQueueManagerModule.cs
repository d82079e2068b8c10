/*
 * Runs a circular customer queue and keeps the score. Awake enqueues customerModules in order and
 * takes the first as the current customer. Each unpaused frame, once the current customer has
 * stopped moving, one of two things happens. If the customer is not complete, serviceStaffModule
 * serves it, and on completion Score rises by 15 and observers are notified. If the customer is
 * already complete, it is restarted, sent to the back of the queue, everyone moves to a
 * queueCoords slot, and the next customer becomes current.
 */
namespace LD52.Managment
{
    using LD52.Characters;
    using LD52.Utils;
    using System.Collections.Generic;
    using UnityEngine;

    public class CustomerQueueManagerModule : MonoBehaviour, ISubject
    {
        private List<IObserver> _observers = new();

        public ServiceStaffModule serviceStaffModule;
        private Queue<CustomerModule> customerQueue = new Queue<CustomerModule>();

        public Vector3[] queueCoords;
        public CustomerModule[] customerModules;
        private CustomerModule currentCustomer;

        private bool paused;

        public int Score { get; private set; }

        private void Awake()
        {
            customerQueue.Clear();
            for (int i = 0; i < customerModules.Length; i++)
            {
                customerQueue.Enqueue(customerModules[i]);
            }

            // At least one customer must be assigned, because Dequeue on an empty queue throws
            // InvalidOperationException.
            currentCustomer = customerQueue.Dequeue();
        }

        // Update is called once per frame
        void Update()
        {
            if (paused)
            {
                return;
            }

            if (currentCustomer.Complete)
            {
                if (currentCustomer.IsMoving)
                {
                    return;
                }

                currentCustomer.Restart();
                customerQueue.Enqueue(currentCustomer);

                // Here the queue holds all N customers, so queueCoords needs at least N entries.
                // Example: with A current and B, C waiting, the queue becomes B, C, A; B goes to
                // slot 0, C to slot 1, A to slot 2, and B becomes current.
                var index = 0;
                foreach (var customerModule in customerQueue)
                {
                    customerModule.MoveForward(queueCoords[index]);
                    index++;
                }

                currentCustomer = customerQueue.Dequeue();
            }
            else
            {
                if (currentCustomer.IsMoving)
                {
                    return;
                }

                serviceStaffModule.Process(currentCustomer);

                // Completion is checked right after serving, so the 15 points are added once. On
                // later frames this customer goes through the complete branch instead.
                if(currentCustomer.Complete)
                {
                    Score += 15;
                    Notify();
                }
            }
        }

        public void Restart()
        {
            // Resets the score and each customer but leaves the queue order and the current
            // customer as they are. Notify pushes the zero score to the UI.
            Score = 0;
            for (int i = 0; i < customerModules.Length; i++)
            {
                customerModules[i].Restart();
            }

            Notify();
        }

        private void OnDrawGizmos()
        {
            if (queueCoords != null)
            {
                Gizmos.color = Color.red;
                for (int i = 0; i < queueCoords.Length; i++)
                {
                    Gizmos.DrawSphere(queueCoords[i], 0.1f);
                }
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

            foreach (var observer in _observers)
            {
                observer.Process(this);
            }
        }

    }
}
