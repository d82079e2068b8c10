/*
 * Central round controller that works with the manager modules it finds on its own object in
 * Awake. Start restarts and then pauses, so the game opens frozen with a full timer. After
 * UnPause, Update counts Duration down each frame, notifies observers such as the timer UI, and
 * restarts everything when time runs out. Pause and UnPause go to the managers that keep a paused
 * flag, while Restart reaches every manager, resets Duration and puts the player back at its
 * starting point.
 */
namespace LD52.Managment
{
    using LD52.Utils;
    using System.Collections.Generic;
    using UnityEngine;

    public class GameManagerModule : MonoBehaviour, ISubject
    {
        public GameManagerConfig config;
        /// <summary>
        /// Starts true, so Update does nothing before Start has run.
        /// </summary>
        public bool Paused { get; private set; } = true;

        private List<IObserver> _observers = new();

        public float Duration { get; private set; }
        /// <summary>
        /// Example: with Time 60 and 45 seconds left, the result is 0.25.
        /// </summary>
        public float DurationPercentage => 1 - (Duration / config.Time);

        public Transform playerTransform;
        public Vector3 playerInitCood;

        private InputManagerModule inputManagerModule;
        private CollectableManagerModule collectableManagerModule;
        private DeliveryManagerModule deliveryManagerModule;
        private StorageManagerModule storageManagerModule;
        private CookingManagerModule cookingManagerModule;
        private CustomerQueueManagerModule customerQueueManagerModule;
        private CameraManagerModule cameraManagerModule;

        private void Awake()
        {
            // A manager missing from this object stays null, and the ?. calls below then skip it.
            TryGetComponent(out inputManagerModule);
            TryGetComponent(out collectableManagerModule);
            TryGetComponent(out deliveryManagerModule);
            TryGetComponent(out storageManagerModule);
            TryGetComponent(out cookingManagerModule);
            TryGetComponent(out customerQueueManagerModule);
            TryGetComponent(out cameraManagerModule);

            // Caps rendering at 30 frames per second, which also sets the usual size of the
            // deltaTime steps.
            Application.targetFrameRate = 30;
        }

        public void Start()
        {
            Restart();
            Pause();
        }

        public void Update()
        {
            if(Paused)
            {
                return;
            }

            if(Duration > 0)
            {
                Duration -= Time.deltaTime;
                Notify();
            }
            else
            {
                // Restart refills Duration but does not pause, so the next round begins on the
                // following frame.
                Restart();
            }
        }

        public void Pause()
        {
            // The storage and camera managers have no pause of their own, so they are left out
            // here.
            inputManagerModule?.Pause();
            collectableManagerModule?.Pause();
            deliveryManagerModule?.Pause();
            cookingManagerModule?.Pause();
            customerQueueManagerModule?.Pause();

            Paused = true;
        }

        public void UnPause()
        {
            inputManagerModule?.Unpause();
            collectableManagerModule?.Unpause();
            deliveryManagerModule?.Unpause();
            cookingManagerModule?.Unpause();
            customerQueueManagerModule?.Unpause();

            Paused = false;
        }

        public void Restart()
        {
            Debug.LogFormat("{0}: Restart Game", name);

            inputManagerModule?.Restart();
            collectableManagerModule?.Restart();
            deliveryManagerModule?.Restart();
            storageManagerModule?.Restart();
            cookingManagerModule?.Restart();
            customerQueueManagerModule?.Restart();
            cameraManagerModule?.Restart();

            Duration = config.Time;
            // Also resets the player's rotation to identity.
            playerTransform.SetPositionAndRotation(playerInitCood, Quaternion.identity);
        }

        public void Exit()
        {
            Application.Quit();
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
