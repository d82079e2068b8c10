/*
 * Serves a customer at a cooking table. The first call queues the customer's order at the table.
 * Any call that finds a finished dish of that recipe type frees its slot and sends the customer to
 * exitCoord.
 */
using UnityEngine;

namespace LD52.Characters
{
    public class ServiceStaffModule : MonoBehaviour
    {
        public CookingTableModule cookingTable;

        public Vector3 exitCoord;

        public void Process(CustomerModule customerModule)
        {
            if (!customerModule.OrderTaken)
            {
                cookingTable.AddFoodOrderRequest(customerModule.FoodOrder);
                customerModule.SetFoodOrderRequested();
            }

            // Dishes are matched by type only, so any ready dish of that recipe serves this
            // customer.
            if (cookingTable.FindReadyFoodOrder(customerModule.FoodOrder, out int index))
            {
                cookingTable.RemoveFoodOrder(index);
                customerModule.GiveFoodOrder(exitCoord);
            }

        }

        private void OnDrawGizmos()
        {
            Gizmos.color = Color.gray;
            Gizmos.DrawSphere(exitCoord, .5f);
        }
    }
}
