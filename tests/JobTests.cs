/*
 * Drives the whole level through the Play helpers, one xUnit test per job of the game: the round
 * timer and menu, steering, the door between water and land, taking and regrowing seaweed, storing
 * it, cooking a salad and serving customers. Each test acts with clicks, axis input, key presses
 * or a placed player for a counted number of frames, then asserts on the labels, sprites, cameras
 * and components the level exposes.
 */
using LD52.Characters;
using LD52.Example;
using UnityEngine;
using Xunit;

namespace LD52.Tests
{
    /// <summary>
    /// One test a job, through the level as the start builds it.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for every test, so each test starts on a freshly
        /// built level instead of the last test's state.
        /// </summary>
        private readonly Level level = new Level();

        [Fact]
        public void RoundStartsPausedCountsDownRestartsWhenTimeRunsOutAndExits()
        {
            // The round begins paused with the full 60 seconds.
            var game = level.gameManager;
            Assert.True(game.Paused);
            Assert.Equal(60f, game.Duration);

            // 29 frames after Play take the clock from 60 to 59, and the timer fill shows the
            // spent share, (60 - 59) / 60 = 1/60.
            level.Click("Play");
            level.Frames(29);
            Assert.False(game.Paused);
            Assert.Equal(59f, game.Duration, 3);
            Assert.Equal(1f / 60f, level.timerFill.fillAmount, 3);

            // While paused, the clock holds at 59 across 30 frames.
            level.Click("Pause");
            level.Frames(30);
            Assert.Equal(59f, game.Duration, 3);

            // Restart refills the clock to 60 at once, without running a frame.
            level.Click("Restart");
            Assert.Equal(60f, game.Duration);

            level.Click("Play");
            // Cooking one salad scores 15. The next 1707 frames run the clock out, and the round
            // restarting itself shows as an unpaused game with the clock back above 59 and the
            // score at 0.
            level.CookSalad();
            Assert.Equal("15", level.scoreLabel.text);
            level.Frames(1707);
            Assert.False(game.Paused);
            Assert.True(game.Duration > 59f);
            Assert.Equal("0", level.scoreLabel.text);

            // Exit shows only as the host's quit request.
            level.Click("Exit");
            Assert.True(Host.QuitRequested);
        }

        [Fact]
        public void HoldingAnAxisMovesAndTurnsThePlayerAndTheDeadZoneStopsIt()
        {
            var player = level.swimMovement.transform;
            level.Click("Play");

            // Holding the x axis at 1 for 30 frames moves the player right past x = -5 and turns
            // its up vector almost onto +x, so it faces where it swims.
            level.Move(1f, 0f, 30);
            Assert.True(player.position.x > -5f);
            Assert.True(player.up.x > .9f);

            // An input of (.2, .2), about .28 long, falls in the dead zone: the position stays
            // exactly the same for 10 frames, and the movement reports it is not running.
            var stopped = player.position;
            level.Move(.2f, .2f, 10);
            Assert.Equal(stopped, player.position);
            Assert.False(level.swimMovement.IsRunning);
        }

        [Fact]
        public void SwimmingThroughTheDoorSwitchesLandCameraAndSpritesAndBack()
        {
            // The player swims to the origin and then right to x = 3, which puts it on land. There
            // the land camera takes priority 100, and only the third player sprite is shown.
            level.Click("Play");
            level.SwimTo(0f, 0f);
            level.SwimTo(3f, 0f);
            Assert.True(level.swimMovement.IsOnLand);
            Assert.Equal(new[] { 0, 100 }, new[] { level.cameras[0].Priority, level.cameras[1].Priority });
            Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(level.playerSprites, s => s.enabled));

            // The way back goes by (2, -2) before x = -3, and every value returns to its water
            // setting.
            level.SwimTo(2f, -2f);
            level.SwimTo(-3f, 0f);
            Assert.False(level.swimMovement.IsOnLand);
            Assert.Equal(new[] { 100, 0 }, new[] { level.cameras[0].Priority, level.cameras[1].Priority });
            Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(level.playerSprites, s => s.enabled));
        }

        [Fact]
        public void SwimmingToSeaweedTakesItUnlessFullAndItRegrows()
        {
            // The first seaweed is swum to and taken. The second is kept for the full-storage
            // check.
            var taken = level.seaweeds[0];
            var left = level.seaweeds[1];
            level.Click("Play");

            level.SwimTo(taken.transform.position.x, taken.transform.position.y);
            Assert.False(taken.IsActive);
            Assert.Equal("01/03", level.playerLabel.text);

            // With the player's storage set full at 3 of 3, reaching the second seaweed takes
            // nothing.
            level.playerStorage.states[0] = new StorageState(3, 3);
            level.SwimTo(left.transform.position.x, left.transform.position.y);
            Assert.True(left.IsActive);
            Assert.False(taken.IsActive);

            // 150 frames later the taken seaweed is active again, with its Blend at 1 to one
            // decimal place.
            level.Frames(150);
            Assert.True(taken.IsActive);
            Assert.Equal(1f, taken.GetComponent<Animator>().GetFloat("Blend"), 1);
        }

        [Fact]
        public void OnLandNearTheStorageTheSeaweedMovesIntoIt()
        {
            level.Click("Play");
            // Reaching (-8, -2) gives the player one seaweed.
            level.SwimTo(-8f, -2f);
            Assert.Equal("01/03", level.playerLabel.text);

            // Going through the origin to land beside the storage at (3, 1) moves the seaweed
            // over. The player shows 00/03, the storage 01/10, and the storage's infill is shown
            // at alpha .25.
            level.SwimTo(0f, 0f);
            level.SwimTo(3f, 1f);
            Assert.Equal("00/03", level.playerLabel.text);
            Assert.Equal("01/10", level.storageLabel.text);
            Assert.True(level.storageInfill.enabled);
            Assert.Equal(.25f, level.storageInfill.color.a);
        }

        [Fact]
        public void AtTheTableTwoSeaweedCookASaladWithItsProgressShown()
        {
            var slot = level.tableSlots[0];
            level.Click("Play");

            // One seaweed in the storage is not enough: five frames at the table leave the slot
            // hidden and the storage at 01/10.
            level.playerStorage.states[0] = new StorageState(1, 3);
            level.Stand(level.storage.transform.position, 1);
            level.Stand(level.cookingTable.transform.position, 5);
            Assert.False(slot.enabled);
            Assert.Equal("01/10", level.storageLabel.text);

            // A second seaweed makes two, and the table starts cooking. After 31 frames the stock
            // is spent, the slot shows the dish at half alpha, and the order's fill is about a
            // third.
            level.playerStorage.states[0] = new StorageState(1, 3);
            level.Stand(level.storage.transform.position, 1);
            // Attached to the table, the recorder notes at each of its notifications whether the
            // slot is shown at full alpha. None has by frame 31, and one has within 65 more
            // frames.
            var full = new Recorder<bool>(() => slot.enabled && slot.color.a == 1f);
            level.cookingTable.Attach(full);
            level.Stand(level.cookingTable.transform.position, 31);
            Assert.Equal("00/10", level.storageLabel.text);
            Assert.True(slot.enabled);
            Assert.Equal(.5f, slot.color.a);
            Assert.Equal(1f / 3f, level.orderItems[0].infillImage.fillAmount, 1);
            Assert.DoesNotContain(true, full.Seen);

            level.Frames(65);
            Assert.Contains(true, full.Seen);
        }

        [Fact]
        public void StaffServeTheReadyDishForFifteenAndTheNextCustomerOrders()
        {
            // The first customer orders as soon as Play is clicked, giving the table its one
            // order.
            var first = level.customers[0];
            var next = level.customers[1];
            level.Click("Play");
            Assert.True(first.OrderTaken);
            Assert.Single(level.cookingTable.FoodOrders);

            // The salad from CookSalad completes the first customer's order and scores 15.
            level.CookSalad();
            Assert.True(first.Complete);
            Assert.Equal("15", level.scoreLabel.text);

            // After 20 frames the first customer is below y = -3 and the next has not ordered yet.
            // 100 more frames bring the next customer to x = 7, rounded to a whole number, where
            // it orders, and the table again holds a single order.
            level.Frames(20);
            Assert.True(first.transform.position.y < -3f);
            Assert.False(next.OrderTaken);

            level.Frames(100);
            Assert.Equal(7f, next.transform.position.x, 0);
            Assert.True(next.OrderTaken);
            Assert.Single(level.cookingTable.FoodOrders);
        }

        [Fact]
        public void MenuStartsOnPlayAndKeepsItSubmitClicksItCancelClears()
        {
            var play = level.buttons["Play"].gameObject;

            // One frame selects Play, and after the selection is cleared, the next frame selects
            // it again.
            level.Frames(1);
            Assert.Equal(play, level.eventSystem.currentSelectedGameObject);

            level.eventSystem.SetSelectedGameObject(null);
            level.Frames(1);
            Assert.Equal(play, level.eventSystem.currentSelectedGameObject);

            // Submit clicks the selected Play button through the event system, which unpauses the
            // round. Cancel leaves nothing selected after a frame.
            level.Press("Submit");
            Assert.False(level.gameManager.Paused);

            level.Press("Cancel");
            level.Frames(1);
            Assert.Null(level.eventSystem.currentSelectedGameObject);
        }
    }
}
