/*
 * Mirrors a sibling CookingTableModule's per-spawnpoint order state onto sprites. At Start it
 * registers itself as an observer of that module. On each notification it walks foodOrderVisual by
 * index, showing a half-transparent sprite for an order in preparation, an opaque one for a ready
 * order, and hiding the rest.
 */
using LD52.Characters;
using LD52.Utils;
using UnityEngine;

public class CookingTableVisualModule : MonoBehaviour, IObserver
{
    public CookingTableConfig config;

    [SerializeField]
    public SpriteRenderer[] foodOrderVisual;

    private void Start()
    {
        if (gameObject.TryGetComponent(out CookingTableModule subject))
        {
            subject.Attach(this);
        }
    }

    public void Process(ISubject subject)
    {
        if (subject is CookingTableModule module)
        {
            for (int i = 0; i < foodOrderVisual.Length; i++)
            {
                // The in-preparation test runs first, so a spawnpoint that reports both states
                // shows at half alpha.
                if (module.IsSpawnpointOrderInPreperation(i))
                {
                    Color color = foodOrderVisual[i].color;
                    color.a = 0.5f;
                    foodOrderVisual[i].color = color;
                    foodOrderVisual[i].enabled = true;
                }
                else if(module.IsSpawnpointOrderReady(i))
                {
                    Color color = foodOrderVisual[i].color;
                    color.a = 1.0f;
                    foodOrderVisual[i].color = color;
                    foodOrderVisual[i].enabled = true;
                }
                else
                {
                    foodOrderVisual[i].enabled = false;
                }
            }

        }
    }
}
