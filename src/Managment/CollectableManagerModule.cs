/*
 * Each unpaused frame, pairs every CollectorModule with its nearest active collectable and
 * advances the regeneration of inactive ones. Both arrays are gathered once at Start, so objects
 * created later are never seen. Restart resets collectables before collectors.
 */
namespace LD52.Managment
{
    using LD52.Items;
    using UnityEngine;
    using LD52.Characters;

    public class CollectableManagerModule : MonoBehaviour
    {
        private CollectableModule[] collectables;
        private CollectorModule[] collectors;
        private bool paused;

        private void Start()
        {
            collectables = FindObjectsOfType<CollectableModule>();
            collectors = FindObjectsOfType<CollectorModule>();
        }

        private void Update()
        {
            if (paused)
            {
                return;
            }

            for (int i = 0; i < collectors.Length; i++)
            {
                CollectableModule nearestCollectable = null;
                // If no collectable is active, the collector receives null together with
                // float.MaxValue.
                float nearestDistance = float.MaxValue;

                for (int j = 0; j < collectables.Length; j++)
                {
                    if (collectables[j].IsActive)
                    {
                        // Vector2.Distance drops z, so only the x/y separation counts.
                        var distance = Vector2.Distance(collectors[i].transform.position, collectables[j].transform.position);
                        if (distance < nearestDistance)
                        {
                            nearestCollectable = collectables[j];
                            nearestDistance = distance;
                        }
                    }
                    else if(collectables[j].config.regenerate)
                    {
                        collectables[j].ProcessRegenerate(Time.deltaTime);
                    }
                }

                collectors[i].Process(nearestCollectable, nearestDistance);
            }
        }

        public void Restart()
        {
            // The null checks let Restart run before Start has filled the arrays; in that case
            // there is nothing to reset yet.
            if(collectables != null)
            {
                for (int i = 0; i < collectables.Length; i++)
                {
                    collectables[i].Restart();
                }
            }

            if (collectors != null)
            {
                for (int i = 0; i < collectors.Length; i++)
                {
                    collectors[i].Restart();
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
    }
}
