/*
 * Shows the CustomerQueueManagerModule score. It subscribes to the manager on the
 * GameController-tagged object and rewrites the label with Score on each notification. Those come
 * when a customer is served and on Restart.
 */
using LD52.Managment;
using LD52.Utils;
using TMPro;
using UnityEngine;

namespace LD52.UI
{
    public class UIScoreDisplay : MonoBehaviour, IObserver
    {
        public TextMeshProUGUI label;

        private void Start()
        {
            var gameObject = GameObject.FindGameObjectWithTag("GameController");
            if (gameObject.TryGetComponent(out CustomerQueueManagerModule subject))
            {
                subject.Attach(this);
            }
        }

        public void Process(ISubject subject)
        {
            var module = subject as CustomerQueueManagerModule;
            if (module != null)
            {
                label.text = string.Format("{0}", module.Score);
            }
        }
    }
}
