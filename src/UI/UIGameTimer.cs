/*
 * Timer image fed by GameManagerModule notifications. It sets fillAmount to the elapsed fraction
 * of the round, from 0 at the start toward 1 as time runs out. It updates only on countdown ticks,
 * because the game manager notifies only from Update.
 */
using LD52.Managment;
using LD52.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace LD52.UI
{
    public class UIGameTimer : MonoBehaviour, IObserver
    {
        public Image infill;

        private void Start()
        {
            var gameObject = GameObject.FindGameObjectWithTag("GameController");
            if (gameObject.TryGetComponent(out GameManagerModule subject))
            {
                subject.Attach(this);
            }
        }

        public void Process(ISubject subject)
        {
            var module = subject as GameManagerModule;
            if (module != null)
            {
                infill.fillAmount = module.DurationPercentage;
            }
        }

    }
}
