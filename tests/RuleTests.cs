/*
 * Checks the rules under the game's jobs, one xUnit test each, by calling the level's components
 * directly without pressing Play: storage clamping and transfer, the cooking table's queue and
 * slots, the collector's reach, seaweed after a restart, camera switching, the state label's
 * formats and the subject's observer list. Only the restart test clicks a button. The rest set
 * state by hand and assert on it straight away.
 */
using System.Collections.Generic;
using LD52.Characters;
using LD52.Example;
using LD52.Managment;
using LD52.UI;
using LD52.Utils;
using UnityEngine;
using Xunit;

namespace LD52.Tests
{
    /// <summary>
    /// The rules that the jobs rest on, on the level's own objects, with the round paused.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// A fresh level for every test, as xUnit makes a new instance per test.
        /// </summary>
        private readonly Level level = new Level();

        /// <summary>
        /// One salad order shared by the tests: it is both what the table is asked to cook and what
        /// the find calls look for.
        /// </summary>
        private static readonly FoodOrder Salad = new FoodOrder(CookingRecipeType.SeaweedSalad);

        [Fact]
        public void StorageAmountsClampAndUnknownTypesMoveNothing()
        {
            // Amounts clamp to the range 0 to capacity: 95 + 10 stops at 100, and 100 - 150 stops
            // at 0.
            var state = new StorageState(95, 100);
            state.IncreaseCurrent(10);
            Assert.Equal(100, state.Current);
            state.DecreaseCurrent(150);
            Assert.Equal(0, state.Current);

            // Asking for 5 of the player's 2 seaweed moves the 2 there are.
            level.playerStorage.states[0] = new StorageState(2, 3);
            StorageModule.TransferStorage(level.playerStorage, level.storage, StorageStateType.Seaweed, 5);
            Assert.Equal(0, level.playerStorage.states[0].Current);
            Assert.Equal(2, level.storage.states[0].Current);

            // The target caps the move: a storage at 9 of 10 takes only 1 of the 3 asked, which
            // leaves the player 2.
            level.playerStorage.states[0] = new StorageState(3, 3);
            level.storage.states[0] = new StorageState(9, 10);
            StorageModule.TransferStorage(level.playerStorage, level.storage, StorageStateType.Seaweed, 3);
            Assert.Equal(2, level.playerStorage.states[0].Current);
            Assert.Equal(10, level.storage.states[0].Current);

            // A type that neither side holds moves nothing. The storage reports Plate missing with
            // a false result and StorageState.Invalid.
            level.playerStorage.states[0] = new StorageState(3, 3);
            StorageModule.TransferStorage(level.playerStorage, level.storage, StorageStateType.Plate, 1);
            Assert.Equal(3, level.playerStorage.states[0].Current);
            Assert.False(level.storage.TryGetState(StorageStateType.Plate, out var unknown));
            Assert.Equal(StorageState.Invalid, unknown);
        }

        [Fact]
        public void TableStartsALaterOrderAheadOfOneThatLacksStockAndServesItOnlyWhenDone()
        {
            var table = level.cookingTable;
            // The recipes become the level's first recipe plus a Max recipe that needs one Plate,
            // which the storage lacks, so the Max order queued first cannot start.
            table.config.recipes = new[]
            {
                table.config.recipes[0],
                new CookingRecipe(CookingRecipeType.Max, new[] { new CookingIncredients { type = StorageStateType.Plate, amount = 1 } }, 1f),
            };
            table.AddFoodOrderRequest(new FoodOrder(CookingRecipeType.Max));
            table.AddFoodOrderRequest(Salad);
            level.storage.states[0] = new StorageState(2, 10);

            // One step of 1 second passes over the Max order and starts the later salad in slot 0,
            // using up both seaweed.
            Assert.True(table.TryProcessFoodOrder(1f));
            Assert.Equal(CookingRecipeType.SeaweedSalad, table.spawnPoints[0]);
            Assert.Equal(0, level.storage.states[0].Current);
            Assert.True(table.IsSpawnpointOrderInPreperation(0));
            Assert.False(table.IsSpawnpointOrderInPreperation(1));
            Assert.False(table.IsSpawnpointOrderReady(0));
            Assert.False(table.FindReadyFoodOrder(Salad, out _));
            Assert.True(table.FindInProgessFoodOrder(Salad, out var cooking, out _));
            Assert.Equal(0, cooking);

            // After the starting step, four more one-second steps leave the salad unready and the
            // fifth finishes it. The ready salad then leaves the order list, so only the Max order
            // remains.
            for (int i = 0; i < 4; i++)
            {
                table.TryProcessFoodOrder(1f);
            }
            Assert.False(table.IsSpawnpointOrderReady(0));
            Assert.True(table.TryProcessFoodOrder(1f));
            Assert.True(table.IsSpawnpointOrderReady(0));
            Assert.True(table.FindReadyFoodOrder(Salad, out var ready));
            Assert.Equal(0, ready);
            Assert.Equal(CookingRecipeType.Max, Assert.Single(table.FoodOrders).Type);

            // Removing the dish frees slot 0. Indices -1 and Length give false instead of
            // throwing.
            table.RemoveFoodOrder(0);
            Assert.False(table.IsSpawnpointOrderReady(0));
            Assert.False(table.IsSpawnpointOrderReady(-1));
            Assert.False(table.IsSpawnpointOrderReady(table.spawnPoints.Length));
        }

        [Fact]
        public void TableStartsNothingWithoutAFreeSlotOrARecipeAndDropsTheDishOnRestart()
        {
            var table = level.cookingTable;
            table.AddFoodOrderRequest(Salad);
            level.storage.states[0] = new StorageState(4, 10);
            // With every slot already holding a salad there is nowhere to cook, so nothing starts
            // and the 4 seaweed stay.
            for (int i = 0; i < table.spawnPoints.Length; i++)
            {
                table.spawnPoints[i] = CookingRecipeType.SeaweedSalad;
            }
            Assert.False(table.TryProcessFoodOrder(1f));
            Assert.Equal(4, level.storage.states[0].Current);

            // After Restart the Max order again gives way to the salad, which starts in slot 0.
            table.Restart();
            table.AddFoodOrderRequest(new FoodOrder(CookingRecipeType.Max));
            table.AddFoodOrderRequest(Salad);
            Assert.True(table.TryProcessFoodOrder(1f));
            Assert.True(table.IsSpawnpointOrderInPreperation(0));
            // A second Restart drops both the dish in preparation and the queued Max order: a new
            // salad starts at progress 0 and is the only order.
            table.Restart();
            Assert.False(table.IsSpawnpointOrderInPreperation(0));

            table.AddFoodOrderRequest(Salad);
            Assert.True(table.TryProcessFoodOrder(1f));
            Assert.True(table.FindInProgessFoodOrder(Salad, out _, out var progress));
            Assert.Equal(0f, progress);
            Assert.Single(table.FoodOrders);
        }

        [Fact]
        public void CollectorTakesOnlyWhenTheTwoRadiiOverlap()
        {
            var collector = level.swimMovement.GetComponent<CollectorModule>();
            var seaweed = level.seaweeds[0];
            // With the pickup radius at 1.5, a null target does nothing, a second argument of 2
            // leaves the seaweed, and 1.8 takes it into the player's storage.
            collector.config.pickupRadius = 1.5f;

            collector.Process(null, 0f);
            collector.Process(seaweed, 2f);
            Assert.True(seaweed.IsActive);

            collector.Process(seaweed, 1.8f);
            Assert.False(seaweed.IsActive);
            Assert.Equal(1, level.playerStorage.states[0].Current);
        }

        [Fact]
        public void RestartDrawsATakenSeaweedFullyGrown()
        {
            var seaweed = level.seaweeds[0];
            // Restart brings a consumed seaweed back at once, with its Blend exactly 1.
            seaweed.Consume();

            level.Click("Restart");
            Assert.True(seaweed.IsActive);
            Assert.Equal(1f, seaweed.GetComponent<Animator>().GetFloat("Blend"));
        }

        [Fact]
        public void CameraIndexOutOfRangeChangesNothing()
        {
            // The module sits on the object tagged GameController. Index 1 gives camera 1 priority
            // 100 and camera 0 priority 0, while 2 and -1 lie outside the two cameras and leave
            // those values.
            var cameras = GameObject.FindGameObjectWithTag("GameController").GetComponent<CameraManagerModule>();
            cameras.ChangeCamera(1);
            cameras.ChangeCamera(2);
            cameras.ChangeCamera(-1);
            Assert.Equal(new[] { 0, 100 }, new[] { level.cameras[0].Priority, level.cameras[1].Priority });
        }

        [Fact]
        public void StateLabelUsesItsFormatsForItsOwnStorageOnly()
        {
            // The label's formats are swapped for plain ones, then the level's storage notifies.
            // The player label keeps 00/03, since it follows only the player storage, and that
            // storage's own notice redraws it as 0 of 3.
            var config = level.playerLabel.GetComponent<UICharacterStateDisplay>().config;
            config.format = "{0} of {1}";
            config.numberFormat = "0";

            level.storage.Notify();
            Assert.Equal("00/03", level.playerLabel.text);

            level.playerStorage.Notify();
            Assert.Equal("0 of 3", level.playerLabel.text);
        }

        [Fact]
        public void SubjectNotifiesInAttachOrderOncePerEntry()
        {
            // first is attached twice, so one Notify runs first, second, first. Detach removes
            // only the earlier entry, so the next Notify runs second, first.
            var subject = new Subject();
            var calls = new List<string>();
            var first = new Recorder<int>(() => { calls.Add("first"); return 0; });
            var second = new Recorder<int>(() => { calls.Add("second"); return 0; });
            subject.Attach(first);
            subject.Attach(second);
            subject.Attach(first);

            subject.Notify();
            subject.Detach(first);
            subject.Notify();
            Assert.Equal(new[] { "first", "second", "first", "second", "first" }, calls);
        }
    }
}
