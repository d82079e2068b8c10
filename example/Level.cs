/*
 * Builds a playable scene entirely in code and gives a host program a small set of calls to drive
 * it and read it back. The constructor first empties the shared Host, then creates the UI objects,
 * the player, the seaweeds, the door and the land objects, and the GameController with its
 * managers. It then wires the door events and the menu buttons and runs one frame. Frames, Move,
 * Press and Click feed axes, buttons or clicks into Host and advance frames. Screen turns the
 * state held by the kept component references into lines of text. Host is static, so building a
 * new Level discards any scene built before it.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Cinemachine;
using LD52.Characters;
using LD52.Items;
using LD52.Managment;
using LD52.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace LD52.Example
{
    /// <summary>
    /// The level, built in code from the game's classes as the engine would load its scene, with
    /// the level's data set as the inspector would. Water lies left of the door, land right.
    /// </summary>
    public class Level
    {
        /// <summary>
        /// Each of these references is set once in the constructor and kept so that Screen, Click
        /// and callers can reach the live components after construction.
        /// </summary>
        public readonly GameManagerModule gameManager;
        public readonly SwimMovementModule swimMovement;
        public readonly StorageModule playerStorage;
        public readonly StorageModule storage;
        public readonly CookingTableModule cookingTable;
        public readonly CollectableModule[] seaweeds;
        public readonly CustomerModule[] customers;
        public readonly CinemachineVirtualCamera[] cameras;
        public readonly Animator playerAnimator;
        public readonly SpriteRenderer[] playerSprites;
        public readonly TextMeshProUGUI scoreLabel;
        public readonly TextMeshProUGUI playerLabel;
        public readonly TextMeshProUGUI storageLabel;
        public readonly Image timerFill;
        public readonly UIFoodOrderSheduleItem[] orderItems;
        public readonly SpriteRenderer[] tableSlots;
        public readonly SpriteRenderer storageInfill;
        public readonly EventSystem eventSystem;
        /// <summary>
        /// Keyed by the names Play, Pause, Restart and Exit. Click looks names up here with the
        /// default case-sensitive comparer, so "play" is not found.
        /// </summary>
        public readonly Dictionary<string, Button> buttons = new();

        /// <summary>
        /// One shared sprite is given to every renderer that Sprite makes and to both images of the
        /// order config, so no renderer is left without a sprite.
        /// </summary>
        private readonly Sprite _blank = new Sprite();

        /// <summary>
        /// Builds the scene and runs its first frame. The UI and the level come before the
        /// GameController, so that they listen before the round's first restart.
        /// </summary>
        public Level()
        {
            // Host keeps its objects and components in static lists, so an earlier scene would
            // otherwise still receive frames. Reset also sets Application.targetFrameRate to -1,
            // which keeps Time.deltaTime at 0 until something sets a positive rate.
            Host.Reset();

            scoreLabel = Create<TextMeshProUGUI>("Score");
            // The display is given the same label object that Screen later reads through
            // scoreLabel.text.
            scoreLabel.gameObject.AddComponent<UIScoreDisplay>().label = scoreLabel;
            timerFill = Create<Image>("Timer");
            timerFill.fillAmount = 0f;
            timerFill.gameObject.AddComponent<UIGameTimer>().infill = timerFill;
            // The storage numbers Player1 and Storage1 match the numbers passed to AddStorage for
            // the player and the land storage further down.
            playerLabel = StateLabel("PlayerSeaweed", StorageNumber.Player1);
            storageLabel = StateLabel("StorageSeaweed", StorageNumber.Storage1);

            var orderConfig = ScriptableObject.CreateInstance<UIFoodOrderSheduleConfig>();
            // A single entry, for SeaweedSalad, is shared by all three order items. It matches the
            // one recipe the cooking table is given.
            orderConfig.uiFoodOrderItems = new[] { new UIFoodOrderSheduleConfig.UIFoodOrderInfo(CookingRecipeType.SeaweedSalad, _blank, _blank) };
            // Screen reports an item as hidden whenever its GameObject is inactive, so these three
            // entries always produce three fields on the orders line.
            orderItems = new UIFoodOrderSheduleItem[3];
            for (int i = 0; i < orderItems.Length; i++)
            {
                var background = Create<Image>("Order" + (i + 1));
                orderItems[i] = background.gameObject.AddComponent<UIFoodOrderSheduleItem>();
                orderItems[i].config = orderConfig;
                orderItems[i].backgroundImage = background;
                orderItems[i].infillImage = Create<Image>("Order" + (i + 1) + "Infill");
            }
            // The schedule display holds the same array instance as orderItems, so Screen sees
            // exactly the items that the display drives.
            Create<UIFoodOrderSheduleDisplay>("OrderSchedule").items = orderItems;

            var menu = Create<Canvas>("Menu");
            foreach (var name in new[] { "Play", "Pause", "Restart", "Exit" })
            {
                buttons[name] = Create<Button>(name);
            }
            eventSystem = Create<EventSystem>("EventSystem");
            // The array order matters: index 0 is the water camera and index 1 the land camera,
            // matching ChangeCamera(0) and ChangeCamera(1) in the door listeners.
            cameras = new[] { Create<CinemachineVirtualCamera>("WaterCamera"), Create<CinemachineVirtualCamera>("LandCamera") };

            // The player, in the water.
            var player = new GameObject("Player") { tag = "Player" };
            // The player starts at x = -6, left of the door zones at ±1.5, so it begins in the
            // water. The same point is recorded as the reset position at playerInitCood.
            player.transform.position = new Vector3(-6f, 0f);
            player.AddComponent<CircleCollider2D>();
            swimMovement = player.AddComponent<SwimMovementModule>();
            swimMovement.rigidbody2D = player.AddComponent<Rigidbody2D>();
            swimMovement.config = ScriptableObject.CreateInstance<SwimMovementConfig>();
            swimMovement.config.speed = new Vector2(1f, 4f);
            var collector = player.AddComponent<CollectorModule>();
            collector.config = ScriptableObject.CreateInstance<CollectorConfig>();
            // Chained assignment: one StorageModule with capacity 3 serves as both the collector's
            // storage and playerStorage. The same instance is also handed to the delivery module
            // just below.
            playerStorage = collector.storage = AddStorage(player, StorageNumber.Player1, 3, false);
            var delivery = player.AddComponent<DeliveryModule>();
            delivery.config = ScriptableObject.CreateInstance<DeliveryConfig>();
            delivery.storageModule = playerStorage;
            var cooking = player.AddComponent<CookingModule>();
            cooking.config = ScriptableObject.CreateInstance<CookingConfig>();
            var visual = player.AddComponent<CharacterVisualModule>();
            visual.swimMovementModule = swimMovement;
            visual.cookingModule = cooking;
            playerAnimator = visual.animator = player.AddComponent<Animator>();
            // The indices are fixed by the next three lines: 0 is the water shadow, 1 the water
            // basket and 2 the land basket. Screen lists the enabled renderers by these names.
            playerSprites = new[] { Sprite("WaterShadow"), Sprite("WaterBasket"), Sprite("LandBasket") };
            visual.waterShadow = playerSprites[0];
            visual.waterBasket = playerSprites[1];
            visual.landBasket = playerSprites[2];

            var seaweedConfig = ScriptableObject.CreateInstance<CollectableConfig>();
            seaweedConfig.type = StorageStateType.Seaweed;
            seaweedConfig.regenerate = true;
            seaweedConfig.regenerateDuration = 5f;
            // Select with an index names the objects Seaweed1 to Seaweed3 and shares one config.
            // ToArray creates them now; left lazy, every enumeration of seaweeds would create new
            // GameObjects.
            seaweeds = new[] { new Vector3(-6f, 3f), new Vector3(-3f, 3f), new Vector3(-8f, -2f) }.Select((position, i) =>
            {
                var seaweed = Create<CollectableModule>("Seaweed" + (i + 1), position);
                seaweed.config = seaweedConfig;
                // This is the object's only Animator, so the GetComponent<Animator> call in Screen
                // reads the "Blend" value from it.
                seaweed.gameObject.AddComponent<CollectableVisualModule>().animator = seaweed.gameObject.AddComponent<Animator>();
                return seaweed;
            }).ToArray();

            // The door between water and land, wired as the scene's inspector would.
            var door = Create<DoorController>("Door");
            // Each zone is a trigger of radius 1.5, so the left zone covers x from -3 to 0 and the
            // right zone covers 0 to 3. The two zones meet at x = 0.
            door.leftZone = DoorZone("DoorLeft", -1.5f);
            door.rightZone = DoorZone("DoorRight", 1.5f);
            // The events are created here so that the listeners added at the end of the
            // constructor have an event to attach to.
            door.OnLeftEnter = new UnityEvent();
            door.OnRightEnter = new UnityEvent();

            // On land: the storage, the cooking table, the staff and the customers.
            var storageObject = new GameObject("Storage");
            storageObject.transform.position = new Vector3(4f, 2f);
            // The land storage holds up to 10 seaweed and is open for delivery, unlike the
            // player's, which holds 3 and is closed.
            storage = AddStorage(storageObject, StorageNumber.Storage1, 10, true);
            var storageVisual = storageObject.AddComponent<StorageVisualModule>();
            storageInfill = storageVisual.infillRenderer = Sprite("StorageInfill");
            storageVisual.storageType = StorageStateType.Seaweed;

            var tableConfig = ScriptableObject.CreateInstance<CookingTableConfig>();
            tableConfig.recipes = new[]
            {
                new CookingRecipe(CookingRecipeType.SeaweedSalad, new[] { new CookingIncredients { type = StorageStateType.Seaweed, amount = 2 } }, 3f),
            };
            cookingTable = Create<CookingTableModule>("Table", new Vector3(4f, -2f));
            cookingTable.config = tableConfig;
            // Only the land storage feeds the table. The player's storage is not in this array.
            cookingTable.storageModules = new[] { storage };
            var tableVisual = cookingTable.gameObject.AddComponent<CookingTableVisualModule>();
            tableVisual.config = tableConfig;
            // No spawnPoints are set here, so the number of slots, named TableSlot1 and up, comes
            // from the config's default. The visual and tableSlots share the same array.
            tableSlots = tableVisual.foodOrderVisual = tableConfig.spawnPoints.Select((_, i) => Sprite("TableSlot" + (i + 1))).ToArray();

            var staff = Create<ServiceStaffModule>("Staff", new Vector3(6f, -2f));
            staff.cookingTable = cookingTable;
            staff.exitCoord = new Vector3(7f, -6f);

            // Three points 1.5 apart on y = -2, starting at x = 7 just right of the staff at x =
            // 6. The same array sets where the customers start and is handed to the queue manager.
            var queueCoords = new[] { new Vector3(7f, -2f), new Vector3(8.5f, -2f), new Vector3(10f, -2f) };
            // The tint runs from (1, .8, .6) at 0 to (.5, .3, .2) at 1. Evaluating it at 0.5 with
            // this Gradient gives (.75, .55, .4).
            var tint = new Gradient { colorKeys = new[] { new GradientColorKey(new Color(1f, .8f, .6f), 0f), new GradientColorKey(new Color(.5f, .3f, .2f), 1f) } };
            customers = queueCoords.Select((position, i) =>
            {
                var customer = Create<CustomerModule>("Customer" + (i + 1), position);
                customer.rigidbody2D = customer.gameObject.AddComponent<Rigidbody2D>();
                // Every customer orders SeaweedSalad, the only recipe configured.
                customer.FoodOrder = new FoodOrder(CookingRecipeType.SeaweedSalad);
                var customerVisual = customer.gameObject.AddComponent<CustomerVisualModule>();
                customerVisual.spriteRenderer = customer.gameObject.AddComponent<SpriteRenderer>();
                customerVisual.colorTint = tint;
                customerVisual.scaleVariation = new Vector2(.9f, 1.1f);
                return customer;
            }).ToArray();

            // The GameController with the managers.
            var controller = new GameObject("GameController") { tag = "GameController" };
            controller.AddComponent<InputManagerModule>().movementModule = swimMovement;
            controller.AddComponent<CollectableManagerModule>();
            controller.AddComponent<DeliveryManagerModule>();
            controller.AddComponent<StorageManagerModule>();
            controller.AddComponent<CookingManagerModule>();
            var queue = controller.AddComponent<CustomerQueueManagerModule>();
            queue.serviceStaffModule = staff;
            queue.queueCoords = queueCoords;
            queue.customerModules = customers;
            var cameraManager = controller.AddComponent<CameraManagerModule>();
            cameraManager.virtualCameras = cameras;
            gameManager = controller.AddComponent<GameManagerModule>();
            gameManager.config = ScriptableObject.CreateInstance<GameManagerConfig>();
            gameManager.playerTransform = player.transform;
            // Vector3 is a struct, so this copies the start point (-6, 0). Later movement does not
            // change it.
            gameManager.playerInitCood = player.transform.position;
            var uiInput = controller.AddComponent<UIInputManagerModule>();
            uiInput.eventSystem = eventSystem;
            uiInput.firstCanvas = menu;
            // firstFocus and firstCanvas tie the menu and the Play button to the event system that
            // Screen reads as the selected object.
            uiInput.firstFocus = buttons["Play"];

            // Entering on the left puts the player in the water and selects camera 0. Entering on
            // the right puts it on land and selects camera 1. Each event runs its listeners in the
            // order they were added.
            door.OnLeftEnter.AddListener(() => swimMovement.SetOnLand(false));
            door.OnLeftEnter.AddListener(() => cameraManager.ChangeCamera(0));
            door.OnRightEnter.AddListener(() => swimMovement.SetOnLand(true));
            door.OnRightEnter.AddListener(() => cameraManager.ChangeCamera(1));
            buttons["Play"].onClick.AddListener(gameManager.UnPause);
            buttons["Pause"].onClick.AddListener(gameManager.Pause);
            buttons["Restart"].onClick.AddListener(gameManager.Restart);
            buttons["Exit"].onClick.AddListener(gameManager.Exit);

            // This first frame sends Awake, then Start, then Update to every script created above,
            // in creation order, and then checks triggers.
            Host.RunFrame();
        }

        /// <summary>
        /// Runs frames until the count is reached or the game quits.
        /// </summary>
        public void Frames(int count)
        {
            // A count of zero or less runs no frames. The loop also stops as soon as
            // Application.Quit has set QuitRequested.
            for (int i = 0; i < count && !Host.QuitRequested; i++)
            {
                Host.RunFrame();
            }
        }

        /// <summary>
        /// Holds the axes for the frames, then lets them go.
        /// </summary>
        public void Move(float horizontal, float vertical, int frames)
        {
            // Both axes hold their values for every frame in the run. They are reset to 0
            // afterwards even if a quit cut the run short.
            Host.SetAxis("Horizontal", horizontal);
            Host.SetAxis("Vertical", vertical);
            Frames(frames);
            Host.SetAxis("Horizontal", 0f);
            Host.SetAxis("Vertical", 0f);
        }

        /// <summary>
        /// Host clears pressed buttons at the end of each RunFrame, so GetButtonDown sees the press
        /// during exactly one frame. After a quit, Frames(1) runs nothing and the press stays
        /// pending.
        /// </summary>
        public void Press(string button)
        {
            Host.PressButton(button);
            Frames(1);
        }

        /// <summary>
        /// Clicks the button as the mouse would, then runs one frame. False for an unknown name.
        /// </summary>
        public bool Click(string button)
        {
            // An unknown name runs no frame and reports false, which Program prints as a line it
            // cannot read.
            if (!buttons.TryGetValue(button, out var target))
            {
                return false;
            }

            // The listeners are called directly rather than through the event system, so the
            // current selection is left unchanged.
            target.onClick.Invoke();
            Frames(1);
            return true;
        }

        /// <summary>
        /// What the screen shows, read from the components that the scripts drive.
        /// </summary>
        public string Screen()
        {
            var text = new StringBuilder();
            // OrderByDescending is a stable sort, so if both cameras have equal Priority,
            // WaterCamera, the first in the array, counts as live.
            var live = cameras.OrderByDescending(c => c.Priority).First();
            var player = swimMovement.transform;
            Line(text, "time {0:F1} s left{1}, timer fill {2:F2}", gameManager.Duration, gameManager.Paused ? " (paused)" : "", timerFill.fillAmount);
            // The casts to Vector2 drop z, so the position prints as, for example, "(-6.00,
            // 0.00)".
            Line(text, "player at {0} facing {1}, {2}, camera {3}", (Vector2)player.position, (Vector2)player.up, swimMovement.IsOnLand ? "on land" : "in the water", live.name);
            Line(text, "player blend {0:F0}, sprites on: {1}", playerAnimator.GetFloat("Blend"), string.Join(" ", playerSprites.Where(s => s.enabled).Select(s => s.name)));
            Line(text, "score {0} | player seaweed {1} | storage seaweed {2}", scoreLabel.text, playerLabel.text, storageLabel.text);
            Line(text, "orders: {0}", string.Join(" | ", orderItems.Select(o => o.gameObject.activeSelf ? string.Format(CultureInfo.InvariantCulture, "fill {0:F2}", o.infillImage.fillAmount) : "hidden")));
            // A disabled slot prints as hidden, an alpha below 1 as half, and otherwise as full. A
            // storage infill with alpha 0.5 prints as "0.50", and as "off" when disabled.
            Line(text, "table slots: {0} | storage infill {1}", string.Join(" ", tableSlots.Select(s => !s.enabled ? "hidden" : s.color.a < 1f ? "half" : "full")), storageInfill.enabled ? string.Format(CultureInfo.InvariantCulture, "{0:F2}", storageInfill.color.a) : "off");
            Line(text, "seaweed blend: {0}", string.Join(" ", seaweeds.Select(s => s.GetComponent<Animator>().GetFloat("Blend").ToString("F2", CultureInfo.InvariantCulture))));
            // Concatenating a Vector2 with a string calls its ToString, which gives, for example,
            // "(7.00, -2.00) served".
            Line(text, "customers: {0}", string.Join(" | ", customers.Select(c => (Vector2)c.transform.position + (c.Complete ? " served" : ""))));
            // When nothing is selected the null check gives "none" instead of throwing.
            Line(text, "selected: {0}", eventSystem.currentSelectedGameObject?.name ?? "none");
            return text.ToString();
        }

        private static void Line(StringBuilder text, string format, params object[] args)
        {
            // The invariant culture keeps the decimal point as '.' whatever the machine's locale,
            // so the output stays the same on every machine.
            text.AppendFormat(CultureInfo.InvariantCulture, format, args).AppendLine();
        }

        /// <summary>
        /// The new GameObject registers itself with Host and gets its own Transform. The position
        /// defaults to (0, 0, 0). The new() constraint is required because AddComponent creates T
        /// itself.
        /// </summary>
        private static T Create<T>(string name, Vector3 position = default) where T : Component, new()
        {
            var gameObject = new GameObject(name);
            gameObject.transform.position = position;
            return gameObject.AddComponent<T>();
        }

        /// <summary>
        /// This is an instance method only because it reads _blank.
        /// </summary>
        private SpriteRenderer Sprite(string name)
        {
            var renderer = Create<SpriteRenderer>(name);
            renderer.sprite = _blank;
            return renderer;
        }

        /// <summary>
        /// Each label gets its own config, so the player and storage displays differ only in their
        /// storage number.
        /// </summary>
        private static TextMeshProUGUI StateLabel(string name, StorageNumber number)
        {
            var label = Create<TextMeshProUGUI>(name);
            var display = label.gameObject.AddComponent<UICharacterStateDisplay>();
            display.label = label;
            display.config = ScriptableObject.CreateInstance<UICharacterStateDisplayConfig>();
            display.config.characterNumber = number;
            display.config.stateType = StorageStateType.Seaweed;
            return label;
        }

        /// <summary>
        /// The three config arrays run in parallel: index 0 of storageStateTypes, initStorage and
        /// maxStorage describe one Seaweed slot, which starts at 0 and is capped at max (3 for the
        /// player, 10 for the land storage).
        /// </summary>
        private static StorageModule AddStorage(GameObject owner, StorageNumber number, int max, bool availableForDelivery)
        {
            var module = owner.AddComponent<StorageModule>();
            module.config = ScriptableObject.CreateInstance<StorageConfig>();
            module.config.storageNumber = number;
            module.config.storageStateTypes = new[] { StorageStateType.Seaweed };
            module.config.initStorage = new[] { 0 };
            module.config.maxStorage = new[] { max };
            module.config.availableForDelivery = availableForDelivery;
            return module;
        }

        /// <summary>
        /// The trigger radius of 1.5 sets the span worked out at the door zones above. A zone at x
        /// = -1.5 covers -3 to 0.
        /// </summary>
        private static DoorZone DoorZone(string name, float x)
        {
            var zone = Create<DoorZone>(name, new Vector3(x, 0f));
            var trigger = zone.gameObject.AddComponent<CircleCollider2D>();
            trigger.isTrigger = true;
            trigger.radius = 1.5f;
            return zone;
        }
    }
}
