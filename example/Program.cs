// The start of the game: does the host's part (builds one restaurant scene from the project's own
// classes, steps the frames, calls the triggers that physics would, and plays the player's part) on
// the engine stand-in, and prints what happens.
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity.Example;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Root of everything Main builds: Make puts each parentless object under it, so one SetActive
    /// on it holds back or starts the lifecycle of the whole scene.
    /// </summary>
    static readonly Transform scene = new GameObject("Scene").transform;
    /// <summary>
    /// Each entry pairs a behaviour whose trigger handlers Run calls, the body tested against it,
    /// and whether that body was inside at the last check, so handlers fire only on a change.
    /// </summary>
    static readonly List<(MonoBehaviour spot, Collider body, bool inside)> triggers = new List<(MonoBehaviour, Collider, bool)>();

    /// <summary>
    /// Parents with worldPositionStays false, then sets a local position on the floor (y 0); rect
    /// goes to the GameObject constructor, and only RectTransform is ever passed.
    /// </summary>
    static GameObject Make(string name, float x, float z, Transform parent = null, params Type[] rect)
    {
        var go = new GameObject(name, rect);
        go.transform.SetParent(parent ?? scene, false);
        go.transform.localPosition = new Vector3(x, 0f, z);
        return go;
    }

    /// <summary>
    /// The component is added after parenting, so while the root is inactive its Awake and OnEnable
    /// wait for the root's activation.
    /// </summary>
    static T Add<T>(string name, float x, float z, Transform parent = null) where T : Component => Make(name, x, z, parent).AddComponent<T>();

    static T Bin<T>(string name, float x, float z) where T : Container
    {
        var bin = Add<T>(name, x, z);
        bin.m_FullIcon = Make("FullIcon", 0, 0, bin.transform);
        return bin;
    }

    // Physics is the host's: a body within a unit of a trigger (on the floor plane) is inside it.
    static void Run(float seconds)
    {
        // Physics is checked every 0.1 s: Run(1.5f) gives 15 checks, each after Host.Run(0.1f),
        // which steps 6 frames, so 90 frames in all.
        for (int n = (int)Math.Round(seconds * 10); n > 0; n--)
        {
            Host.Run(0.1f);
            for (int i = 0; i < triggers.Count; i++)
            {
                var (spot, body, inside) = triggers[i];
                Vector3 d = spot.transform.position - body.transform.position;
                // Only x and z count, so height is ignored; a spot on an inactive object counts as
                // empty, so hiding it with a body inside calls OnTriggerExit at the next check.
                bool now = spot.gameObject.activeInHierarchy && new Vector2(d.x, d.z).magnitude < 1f;
                // GetMethod with just a name finds only public methods, so a behaviour without a
                // public handler is skipped; the body is the single argument.
                if (now != inside) spot.GetType().GetMethod(now ? "OnTriggerEnter" : "OnTriggerExit")?.Invoke(spot, new object[] { body });
                triggers[i] = (spot, body, now);
            }
        }
    }

    static void Main()
    {
        // With the root active, AddComponent would call Awake and OnEnable at once, before the
        // fields below are filled in.
        scene.gameObject.SetActive(false);
        Add<EventManager>("EventManager", 0, 0);
        Add<Surface>("NavMesh", 0, 0);
        var ui = Add<MainUI>("MainUI", 0, 0);
        ui.m_MoneyText = Add<Text>("MoneyText", 0, 0, ui.transform);

        var player = Add<Player>("Player", 0, 0);
        player.tag = "Player";
        player.m_FlyZoneTrans = Make("FlyZone", 0, 0, player.transform).transform;
        Make("Shadow", 0, 0, player.transform);
        var playerBody = player.gameObject.AddComponent<Collider>();

        // Prefabs
        var fishBox = Add<Stackable>("FishBox", 0, -20);
        // The prefab objects are active scene objects like the rest, and none of them is in a
        // trigger pair.
        fishBox.m_Type = PlayerAssets.FISH;
        fishBox.m_IsReadyToCook = true;
        fishBox.m_StackingPoint = Make("StackingPoint", 0, 0, fishBox.transform).transform;
        fishBox.m_StackingPoint.localPosition = Vector3.up * 0.3f;
        var note = Make("MoneyNote", 0, -20);
        var guest = Add<Customer>("Customer", 0, -8);
        guest.tag = "Customer";
        guest.gameObject.AddComponent<NavMeshAgent>();
        guest.gameObject.AddComponent<NavMeshObstacle>().enabled = false;
        guest.gameObject.AddComponent<Animator>();
        guest.m_Bodies = new[] { Make("Body1", 0, 0, guest.transform), Make("Body2", 0, 0, guest.transform) };
        guest.m_Heads = new[] { Make("Head1", 0, 0, guest.transform), Make("Head2", 0, 0, guest.transform) };
        guest.m_Chopstick = Make("Chopstick", 0, 0, guest.transform);

        // Kitchen: the fish bin, the grill and two chefs (each cooks from its own container); one worker.
        var fishBin = Bin<FishContainer>("FishBin", -4, 4);
        var grill = Bin<Container>("Grill", 2, 4);
        fishBin.m_Grill = grill;
        grill.m_Max = 16;
        // Chef i stands at (4, 4 + 3i) on its own container and cooks type i; ToArray runs the
        // builder once, where a bare Select would build new chefs on each enumeration.
        var chefs = new[] { PlayerAssets.FISH_ENERGY, PlayerAssets.PROGRESS_FISH }.Select((type, i) =>
        {
            var chef = Bin<Container>("Chef" + (i + 1), 4, 4 + 3 * i).gameObject.AddComponent<Chef>();
            chef.m_Type = type;
            chef.m_Speed = 2f;
            chef.m_ProgressImage = Add<Image>("Progress", 0, 0, chef.transform);
            return chef;
        }).ToArray();
        var worker = Add<Worker>("Worker1", 4, 4);
        worker.tag = "Worker";
        worker.m_StackRoot = Make("Stack", 0, 0, worker.transform).transform;
        worker.m_MaxStack = 4;
        worker.gameObject.AddComponent<NavMeshAgent>();
        var workerBody = worker.gameObject.AddComponent<Collider>();
        var worker1 = worker.gameObject.AddComponent<Worker1>();
        worker1.m_Animator = worker.gameObject.AddComponent<Animator>();
        worker1.m_CollectFishPos = fishBin.transform;
        worker1.m_Chef1Transform = chefs[0].transform;
        worker1.m_Chef2Transform = chefs[1].transform;
        worker1.m_Con1 = fishBin;
        worker1.m_Con2 = grill;
        // Only the worker's body is tested against the fish bin, which lies 8 units from the
        // worker's start at (4, 4).
        triggers.Add((fishBin, workerBody, false));

        // Dining room: two seats, each with its order canvas, and the sushi table's drink station.
        var seats = new[] { -2f, 2f }.Select(x =>
        {
            var seat = Add<Seat>("Seat", x, -2);
            seat.m_OrderCanvas = Add<Canvas>("OrderCanvas", 0, 0, seat.transform).gameObject;
            Make("Title", 0, 0, seat.m_OrderCanvas.transform);
            // Sets the child order the final print relies on: canvas child 0 is Title, child 1 is
            // Panel, whose child 0 is Row, holding a Quantity text then an Icon image.
            var row = Make("Row", 0, 0, Make("Panel", 0, 0, seat.m_OrderCanvas.transform).transform, typeof(RectTransform));
            Add<Text>("Quantity", 0, 0, row.transform);
            Add<Image>("Icon", 0, 0, row.transform);
            return seat;
        }).ToArray();
        var table = Add<SushiTable>("SushiTable", 0, 2);
        table.m_DrinkStations = new[] { Add<SushiSlot>("DrinkStation", 0, 0, table.transform) };
        Make("WrappedSushi", 0, 0, table.m_DrinkStations[0].transform);

        // Spots: the table's and the worker's locked spots, and the chef's upgrade spot.
        LockedSpot Lock(string item, float x, int price)
        {
            // Locked spots lie on z = -4 and, with the upgrade spot at x 6 and the stack at x 9,
            // at least 3 units apart, so a player placed on one is never within a unit of another.
            var spot = Add<LockedSpot>("Locked " + item, x, -4);
            spot.m_Requirement = new Requirement { money = price };
            spot.m_Event = new EventUnlocked { item = item, item_id = "0" };
            spot.m_Button = Make("Button", 0, 0, spot.transform).transform;
            spot.m_ObjectToUnlock = Make("Barrier", 0, 1, spot.transform);
            triggers.Add((spot, playerBody, false));
            return spot;
        }
        var tableSpot = Lock("SushiTableUnlocked", -6, 300);
        var wokerSpot = Lock("woker", -9, 200);
        var upgrade = Add<UpgradeSpot>("Upgrade chef", 6, -4);
        // This spot asks for m_Quest 1 rather than money; its upgraded object starts hidden, and a
        // later print shows whether it was revealed.
        upgrade.m_Requirement = new Requirement { m_Quest = 1 };
        upgrade.m_Event = new EventUpgrade { item = "chef", item_id = "0" };
        upgrade.m_Button = Make("Button", 0, 0, upgrade.transform).transform;
        upgrade.m_ObjectToUnlock = Make("Chef upgraded", 0, 0, upgrade.transform);
        upgrade.m_ObjectToUnlock.SetActive(false);
        triggers.Add((upgrade, playerBody, false));

        var stack = Add<MoneyStack>("MoneyStack", 9, -4);
        triggers.Add((stack, playerBody, false));
        var door = Add<Door>("Door", 0, -9);
        door.DLeft = Make("Left", -0.5f, 0, door.transform);
        door.DRight = Make("Right", 0.5f, 0, door.transform);
        triggers.Add((door, playerBody, false));
        var camera = Add<MainCamera>("Camera", 0, -8);
        camera.tag = "MainCamera";
        camera.gameObject.AddComponent<Camera>();
        // Set as a local position, but the root sits at the origin unrotated, so the camera is 10
        // up and 8 back in world terms, pitched 50 degrees down.
        camera.transform.localPosition = new Vector3(0, 10, -8);
        camera.transform.rotation = Quaternion.Euler(50, 0, 0);
        camera.m_PlayerToFollow = player.transform;
        camera.smoothTime = 0.3f;
        var indicator = Add<OffscreenIndicator>("Indicator", 0, 0);
        indicator.m_Arrow = Make("Arrow", 0, 0, indicator.transform).transform;
        indicator.m_Target = Make("Delivery van", 12, -6).transform;
        var canvas = Make("Canvas", 0, 0, null, typeof(RectTransform));
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
        var pad = canvas.AddComponent<UITouchPad>();
        pad.m_MainCanvas = canvas.AddComponent<Canvas>();
        pad.m_Front = (RectTransform)Make("Front", 0, 0, canvas.transform, typeof(RectTransform)).transform;
        pad.m_Back = (RectTransform)Make("Back", 0, 0, canvas.transform, typeof(RectTransform)).transform;
        var spline = Add<Spline>("Conveyor", 0, 8);
        // The spline sits at (0, 8), so the nodes' world points are (0, 8), (4, 8), (4, 10) and
        // (0, 10).
        spline.nodes = new[] { (0f, 0f), (4f, 0f), (4f, 2f), (0f, 2f) }.Select(p => Add<SplineNode>("Node", p.Item1, p.Item2, spline.transform)).ToList();
        var runner = Add<ConveyorRunner>("Plate", 0, 0);
        runner.spline = spline;
        runner.speed = 0.25f;
        // Each page type is looked up by name in the assembly holding Player and added as a
        // component; pages[0] is GraphRequest, pages[1] Pay.
        var pages = new[] { "GraphRequest", "Pay" }.Select(page => (MenuBase)Make(page, 0, 0).AddComponent(typeof(Player).Assembly.GetType("Facebook.Unity.Example." + page))).ToArray();

        var gm = Add<GameManager>("GameManager", 0, 0);
        gm.m_Player = player;
        gm.m_MainUI = ui;
        gm.m_FishBoxPrefab = fishBox.gameObject;
        gm.m_CustomerPrefab = guest.gameObject;
        gm.m_MoneyPrefab = note;
        gm.m_FxUpgrade = Make("FxUpgrade", 0, 0);
        gm.m_FxUpgrade.AddComponent<ParticleSystem>();
        gm.m_FxUpgrade.SetActive(false);
        gm.m_FishContainer = fishBin;
        // Four sprites for PlayerAssets values 0 to 3, each named by the value's ToString, so
        // printed sprite names are enum names.
        gm.m_AssetsIconSprite = Enumerable.Range(0, 4).Select(i => new Sprite { name = ((PlayerAssets)i).ToString() }).ToArray();
        gm.m_SushiTable = table;
        gm.m_CustomerManager = Add<CustomerManager>("CustomerManager", 0, 0);
        gm.m_Seats = seats;
        gm.m_DoorExit = door.transform;
        // m_SushiPrice has four entries, one per sprite, while only indices 1, 2 and 3 are listed
        // as available.
        gm.m_AvailableSushiIndex = new List<int> { 1, 2, 3 };
        gm.m_SushiPrice = new[] { 0, 3, 5, 8 };
        gm.m_TableLockedSpot = tableSpot.gameObject;
        gm.m_WokerLockedSpot = new[] { wokerSpot.gameObject };
        gm.m_Chef = chefs;
        gm.m_Indicator = indicator;

        // Wakes the tree in creation order, each object's behaviours before its children, so
        // GameManager, built near the end, gets Awake after most others; every Start runs in the
        // first frame of the next Run.
        scene.gameObject.SetActive(true);
        Run(0.5f);
        Console.WriteLine($"Opened: {fishBin.Count()} fish boxes in the bin, {seats.Length} seats, money {player.m_Money}.");

        gm.OnCheatMoney();
        Console.WriteLine($"Cheat money: the money text shows {ui.m_MoneyText.text}.");
        // Placing the player on a spot gives distance 0, so the next Run's first check calls that
        // spot's OnTriggerEnter.
        player.transform.position = tableSpot.transform.position;
        Run(1f);
        // The woker's spot is 3 units from the table's, so one check calls the table spot's
        // OnTriggerExit and then, being later in the list, the woker spot's OnTriggerEnter.
        player.transform.position = wokerSpot.transform.position;
        Run(1f);
        Console.WriteLine($"Unlocks: money {ui.m_MoneyText.text}, sushi table unlocked {gm.m_SushiTableUnlocked} (its spot shown {tableSpot.gameObject.activeSelf}), worker's spot shown {wokerSpot.gameObject.activeSelf}, effect playing {gm.m_FxUpgrade.GetComponent<ParticleSystem>().isPlaying}.");

        float wait = chefs[0].m_Speed;
        player.transform.position = upgrade.transform.position;
        Run(0.5f);
        Console.WriteLine($"Upgrade: chef 1 now cooks every {chefs[0].m_Speed} s instead of {wait} s; '{upgrade.m_ObjectToUnlock.name}' shown {upgrade.m_ObjectToUnlock.activeSelf}.");

        for (int i = 0; i < 5; i++) stack.AddMoney();
        player.transform.position = stack.transform.position;
        Run(1.5f);
        Console.WriteLine($"Money pile of 5 notes collected: the money text shows {ui.m_MoneyText.text}.");

        player.transform.position = door.transform.position;
        Run(1f);
        Console.WriteLine($"Door: the left leaf stands at {door.DLeft.transform.rotation.eulerAngles.y:0} degrees with the player inside; the camera follows to {camera.transform.position}.");
        // Back at the origin, 9 units from the door, the player is outside its trigger, so the
        // door's OnTriggerExit fires at the next check.
        player.transform.position = Vector3.zero;

        Run(2.5f);
        // Every active Customer is returned, the prefab guest included; only those with a seat are
        // counted.
        var guests = UnityEngine.Object.FindObjectsOfType<Customer>().Where(c => c.m_Seat != null).ToArray();
        // Panel then Row; the print reads three pairs from the row, a Text at index 2i and an
        // Image at 2i + 1.
        var order = seats[0].m_OrderCanvas.transform.GetChild(1).GetChild(0);
        Console.WriteLine($"Guests: {guests.Length} seated; seat 1's order shows {string.Join(", ", Enumerable.Range(0, 3).Select(i => order.GetChild(2 * i).GetComponent<Text>().text + " x " + order.GetChild(2 * i + 1).GetComponent<Image>().sprite.name))}.");
        Run(5f);
        Console.WriteLine($"Drink station: wrapped sushi left {table.m_DrinkStations[0].FindTopWrapSushi() != null}; kitchen: bin {fishBin.Count()}, chef 1's container {chefs[0].GetComponent<Container>().Count()}, player's fish energy {player.m_Energy}.");
        Run(16f);
        Console.WriteLine($"After 25 s: {UnityEngine.Object.FindObjectsOfType<Customer>().Count(c => c.m_Seat != null)} guests came in all, seats taken {seats.Count(s => s.m_IsOccupied)}; bin {fishBin.Count()}, chef 1's container {chefs[0].GetComponent<Container>().Count()}, fish energy {player.m_Energy}.");

        Console.WriteLine($"Off-screen arrow: shown {indicator.m_Arrow.gameObject.activeSelf} at {indicator.m_Arrow.position}; conveyor plate at {runner.transform.position}.");
        // Each touch array stays for a whole Run(0.1f), six frames; going from (500, 500) to (560,
        // 580) is a drag of (60, 80), 100 px long.
        Input.touches = new[] { new Touch { position = new Vector2(500, 500) } };
        Run(0.1f);
        Input.touches = new[] { new Touch { position = new Vector2(560, 580) } };
        Run(0.1f);
        Console.WriteLine($"Touch pad: a drag of (60, 80) px gives direction {pad.GetDirection()} and speed {pad.GetSpeed():0.00}.");
        Input.touches = new Touch[0];
        Run(0.1f);

        pages[0].Type("Query", "me?fields=name");
        pages[0].Press("Call Graph API");
        Console.WriteLine("Graph page: " + pages[0].lastResponse.Replace("\n", " "));
        pages[0].Press("Screenshot");
        // The response is read again only after six more frames.
        Run(0.1f);
        Console.WriteLine("Graph page: " + pages[0].lastResponse.Replace("\n", " "));
        pages[1].Type("Product", "sushi_pack");
        pages[1].Press("Call Pay");
        Console.WriteLine("Pay page: " + pages[1].lastResponse.Replace("\n", " "));
    }
}
