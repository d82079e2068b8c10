/*
 * Runs a cooking table. It queues food orders, picks the first queued order whose ingredients the
 * linked storages can cover, deducts those ingredients, and counts down the dish while a cook
 * keeps calling TryProcessFoodOrder. Each slot in spawnPoints holds the recipe type of the dish
 * sitting there, or None when the slot is free. Only one dish is in preparation at a time, tracked
 * by foodOrderIndex, foodOrderDuration and foodOrderSpawnPosition. A finished dish stays in its
 * slot until RemoveFoodOrder clears it, and every change to the queue, a slot or the progress
 * calls Notify.
 */
using LD52.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LD52.Characters
{
    public class CookingTableModule : MonoBehaviour, ISubject
    {
        /// <summary>
        /// One ingredient deduction found during the resource check; it is applied only once the
        /// order is committed.
        /// </summary>
        public struct StorageRemovelOrder
        {
            public StorageModule Storage { get; private set; }
            public StorageStateType Incrediance { get; private set; }
            public int IncredianceAmount { get; private set; }

            public StorageRemovelOrder(StorageModule storage, StorageStateType incrediance, int incredianceAmount)
            {
                Storage = storage;
                Incrediance = incrediance;
                IncredianceAmount = incredianceAmount;
            }
        }

        public CookingTableConfig config;
        /// <summary>
        /// Searched in array order for each ingredient, and the first storage holding enough
        /// supplies it.
        /// </summary>
        public StorageModule[] storageModules;

        public bool IsActive => gameObject.activeSelf;

        public List<FoodOrder> FoodOrders => foodOrders;

        private List<FoodOrder> foodOrders = new List<FoodOrder>();

        /// <summary>
        /// Rebuilt in Awake to match the configured offsets, holding one recipe type per slot.
        /// </summary>
        public CookingRecipeType[] spawnPoints;

        /// <summary>
        /// Index of the food order we are currently processing, the food order is removed upon completion
        /// </summary>
        private int foodOrderIndex = -1;

        /// <summary>
        /// Remaining duration for the current food order
        /// </summary>
        private float foodOrderDuration;

        /// <summary>
        /// Possible spawn point for next item
        /// </summary>
        private int foodOrderSpawnPosition;

        private List<IObserver> _observers = new List<IObserver>();

        private void Awake()
        {
            // Sized from config so that slot indices line up with config.spawnPoints. Every slot
            // starts as None, the enum's default value.
            spawnPoints = new CookingRecipeType[config.spawnPoints.Length];
        }

        public bool IsSpawnpointOrderInPreperation(int index)
        {
            // A slot is in preparation only while a dish is active and the slot is the one
            // reserved for it.
            if(index == foodOrderSpawnPosition && foodOrderIndex > -1)
            {
                return true;
            }

            return false;
        }

        public bool IsSpawnpointOrderReady(int index)
        {
            if (index == foodOrderSpawnPosition && foodOrderIndex > -1) // In preperation not ready
            {
                return false;
            }

            // Otherwise the slot is ready when the index is in range and the slot holds a dish; an
            // out-of-range index returns false.
            return index > -1 && index < spawnPoints.Length && spawnPoints[index] != CookingRecipeType.None;
        }

        public bool FindReadyFoodOrder(FoodOrder foodOrder, out int index)
        {
            // Returns the lowest-index slot holding a finished dish of the order's type.
            for (int i = 0; i < spawnPoints.Length; i++)
            {
                if (spawnPoints[i] == foodOrder.Type && IsSpawnpointOrderReady(i))
                {
                    index = i;
                    return true;
                }
            }
            index = -1;
            return false;
        }

        public bool FindInProgessFoodOrder(FoodOrder foodOrder, out int index, out float progess)
        {
            for (int i = 0; i < spawnPoints.Length; i++)
            {
                // Matches only the reserved slot of the active dish. The slot's type is written
                // when the dish starts, so the type check also confirms it is this recipe.
                if (spawnPoints[i] == foodOrder.Type && i == foodOrderSpawnPosition && foodOrderIndex > -1)
                {
                    index = i;
                    // Progress runs from 0 toward 1. With a duration of 4 and 1 remaining, the
                    // result is 1 - 1/4 = 0.75.
                    progess = 1f - (foodOrderDuration / config.GetRecipeDuration(foodOrder.Type));
                    return true;
                }
            }
            index = -1;
            progess = 0f;
            return false;
        }

        private bool TryGetResourcesForOrder(CookingRecipeType type, out float duration, out StorageRemovelOrder[] usedStorageList)
        {
            // The recipe stays Invalid when nothing matches, and is then not available; with several
            // matches the last one wins.
            CookingRecipe foodRecipe = CookingRecipe.Invalid;
            // The loop does not break, so the last matching recipe is the one used.
            for (int i = 0; i < config.recipes.Length; i++)
            {
                if (config.recipes[i].Type == type)
                {
                    foodRecipe = config.recipes[i];
                }
            }

            // Sized 0 for the Invalid recipe, whose ingredient array is null.
            bool[] ingredientsFound = new bool[foodRecipe.Incredients?.Length ?? 0];
            List<StorageRemovelOrder> usedStorage = new List<StorageRemovelOrder>();

            if (foodRecipe.Type != CookingRecipeType.None)
            {
                for (int i = 0; i < foodRecipe.Incredients.Length; i++)
                {
                    // Each ingredient is checked storage by storage. A storage that holds the type
                    // but too little leaves the flag false, and the search moves on.
                    for (int j = 0; j < storageModules.Length; j++)
                    {
                        if (storageModules[j].TryGetState(foodRecipe.Incredients[i].type, out StorageState state))
                        {
                            ingredientsFound[i] = state.Current >= foodRecipe.Incredients[i].amount;
                            if (ingredientsFound[i])
                            {
                                // A single storage supplies each ingredient; amounts are never
                                // split across storages.
                                usedStorage.Add(new StorageRemovelOrder(storageModules[j], foodRecipe.Incredients[i].type, foodRecipe.Incredients[i].amount));
                                break;
                            }
                        }
                    }
                }
            }

            // Starts true only for a real recipe, and any missing ingredient then turns it false.
            // A real recipe with no ingredients is available at once.
            bool foodOrderAvailable = foodRecipe.Type != CookingRecipeType.None;
            for (int i = 0; i < ingredientsFound.Length; i++)
            {
                if (!ingredientsFound[i])
                {
                    foodOrderAvailable = false;
                    break;
                }
            }

            // Duration and removals are filled even on failure, but the caller uses them only when
            // the method returns true.
            duration = foodRecipe.Duration;
            usedStorageList = usedStorage.ToArray();

            return foodOrderAvailable;
        }

        /// <summary>
        /// Called on each step by a cook in reach. Returns true when it started, advanced or
        /// finished a dish, and false when idle because nothing is cookable or no slot is free.
        /// </summary>
        public bool TryProcessFoodOrder(float dt)
        {
            if (foodOrderIndex > -1)
            {
                // Finishing takes one more call after the countdown drops below zero. A duration
                // of 1 with dt 0.4 reaches -0.2 on the third call and completes on the fourth; the
                // starting call itself subtracts nothing.
                if (foodOrderDuration < 0f)
                {
                    // Removes the order from the queue. The dish keeps its recipe type in the
                    // slot, so that slot now reads as ready.
                    foodOrders.RemoveAt(foodOrderIndex);

                    foodOrderIndex = -1;
                    foodOrderDuration = 0f;
                    foodOrderSpawnPosition = -1;

                    Debug.LogFormat("{0}: Finished Dish", name);
                    Notify();

                    return true;
                }

                foodOrderDuration -= dt;
                Notify();
                return true;
            }

            // With no dish active, reserve the lowest free slot before looking for a cookable
            // order.
            foodOrderSpawnPosition = -1;
            for (int i = 0; i < spawnPoints.Length; i++)
            {
                if (spawnPoints[i] == CookingRecipeType.None)
                {
                    foodOrderSpawnPosition = i;
                    break;
                }
            }

            // When every slot is occupied nothing new starts, so finished dishes must be removed
            // first.
            if (foodOrderSpawnPosition > -1)
            {
                // Orders are tried in queue order, and the first one whose ingredients are
                // available starts, even when earlier orders are blocked.
                for (int i = 0; i < foodOrders.Count; i++)
                {
                    if (TryGetResourcesForOrder(foodOrders[i].Type, out float duration, out StorageRemovelOrder[] usedStorageList))
                    {
                        // foodOrderIndex is a position in foodOrders. That position stays valid
                        // only because orders are appended at the end and removed only when a dish
                        // finishes or on Restart.
                        foodOrderIndex = i;
                        foodOrderDuration = duration;
                        spawnPoints[foodOrderSpawnPosition] = foodOrders[i].Type;

                        // Ingredients are deducted only after the order is committed, from the
                        // storages chosen during the check.
                        for (int j = 0; j < usedStorageList.Length; j++)
                        {
                            usedStorageList[j].Storage.DecreaseState(usedStorageList[j].Incrediance, usedStorageList[j].IncredianceAmount);
                        }

                        Debug.LogFormat("{0}: Starting Dish", name);
                        Notify();

                        return true;
                    }
                }
            }

            return false;
        }

        public void AddFoodOrderRequest(FoodOrder order)
        {
            foodOrders.Add(order);
            Notify();
        }

        /// <summary>
        /// The index must lie within spawnPoints.
        /// </summary>
        public void RemoveFoodOrder(int spawnPointIndex)
        {
            spawnPoints[spawnPointIndex] = CookingRecipeType.None;
            Notify();
        }

        /// <summary>
        /// Drops the queue and empties every slot. foodOrderDuration and foodOrderSpawnPosition
        /// keep their values, but with foodOrderIndex at -1 they are ignored until the next dish
        /// starts.
        /// </summary>
        public void Restart()
        {
            foodOrders.Clear();
            foodOrderIndex = -1;
            for (int i = 0; i < spawnPoints.Length; i++)
            {
                spawnPoints[i] = CookingRecipeType.None;
            }

            Notify();
        }

        private void OnDrawGizmos()
        {
            if (config != null)
            {
                for (int i = 0; i < config.spawnPoints.Length; i++)
                {
                    // Draws each slot at its offset from the table's position.
                    Gizmos.DrawSphere(transform.position + (Vector3)config.spawnPoints[i], .1f);
                }

                Gizmos.color = Color.red;
                Gizmos.DrawWireSphere(transform.position, config.interactionRadius);
            }
        }

        #region ISubject Methods
        /// <summary>
        /// Methods for every ISubject to Attach, Detach and Notify its IObservers
        /// </summary>
        public void Attach(IObserver observer)
        {
            Debug.LogFormat("{0}: Subject: Attached an observer.", name);
            _observers.Add(observer);
        }

        public void Detach(IObserver observer)
        {
            _observers.Remove(observer);
            Debug.LogFormat("{0}: Subject: Detached an observer.", name);
        }

        public void Notify()
        {
            Debug.LogFormat("{0}: Subject: Notifying observers...", name);
            // Observers run in attach order.
            foreach (IObserver observer in _observers)
            {
                observer.Process(this);
            }
        }
        #endregion
    }
}
