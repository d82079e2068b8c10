/*
 * Order schedule display driven by CookingManagerModule. On each notification it reads the table
 * that changed last and fills the item slots in order with that table's food orders. A shown order
 * gets progress 1 when ready, its cooking progress when in progress, and 0 otherwise. Slots beyond
 * the order count are hidden.
 */
using LD52.Characters;
using LD52.Managment;
using LD52.Utils;
using UnityEngine;

namespace LD52.UI
{
    public class UIFoodOrderSheduleDisplay : MonoBehaviour, IObserver
    {
        [SerializeField]
        public UIFoodOrderSheduleItem[] items;

        private void Start()
        {
            var gameObject = GameObject.FindGameObjectWithTag("GameController");
            if (gameObject.TryGetComponent(out CookingManagerModule subject))
            {
                subject.Attach(this);
            }
        }

        public void Process(ISubject subject)
        {
            var cookingManagerModule = subject as CookingManagerModule;
            if (cookingManagerModule != null)
            {
                var module = cookingManagerModule.LastCookingTable;
                // Unity's bool conversion treats a missing or destroyed table as false, so both
                // the orders and the size fall back.
                var foodOrders = module ? module.FoodOrders : null;

                // With no table the size is 0 and every slot is hidden. Orders beyond items.Length
                // are not shown.
                var size = module ? foodOrders.Count : 0;

                for (int i = 0; i < items.Length; i++)
                {
                    if (i < size)
                    {
                        // Ready is checked before in-progress, so a finished order always shows
                        // full.
                        if(module.FindReadyFoodOrder(foodOrders[i], out var index))
                        {
                            items[i].Show(foodOrders[i], 1.0f);
                        }
                        else
                        {
                            if(module.FindInProgessFoodOrder(foodOrders[i], out index, out var progress))
                            {
                                items[i].Show(foodOrders[i], progress);
                            }
                            else
                            {
                                items[i].Show(foodOrders[i], 0.0f);
                            }
                        }                      
                    }
                    else
                    {
                        items[i].Hide();
                    }
                }
            }
        }
    }
}
