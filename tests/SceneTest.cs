/*
 * Base for the scene tests: the constructor clears every root object left by an earlier test,
 * empties the touches and makes a fresh inactive root. Make, Add and Bin hang new objects under
 * that root (or a given parent), NewGame wires a GameManager to a player, money text and fish bin,
 * and Play activates the root and runs the host.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scene under an inactive root, as a scene is loaded, and Play wakes it and
/// steps the frames. The objects of earlier tests are destroyed first.
/// </summary>
public abstract class SceneTest
{
    protected readonly Transform root;

    protected SceneTest()
    {
        // Only root objects are gathered, since destroying a parent takes its children too; each
        // is deactivated first so it stops acting before Unity's deferred Destroy, which
        // Host.Run(0f) then lets complete.
        foreach (GameObject go in Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null))
        {
            go.SetActive(false);
            Object.Destroy(go);
        }
        Host.Run(0f);
        Input.touches = new Touch[0];
        root = new GameObject("Root").transform;
        // Unity calls no Awake or Start on an inactive hierarchy, so the components a test adds
        // wait until Play activates the root.
        root.gameObject.SetActive(false);
    }

    protected GameObject Make(string name = "Object", Transform parent = null, float x = 0f, float z = 0f)
    {
        var go = new GameObject(name);
        // Passing false keeps localPosition as given, so x and z are relative to the parent, or to
        // root when parent is null.
        go.transform.SetParent(parent ?? root, false);
        go.transform.localPosition = new Vector3(x, 0f, z);
        return go;
    }

    protected T Add<T>(Transform parent = null, float x = 0f, float z = 0f) where T : Component => Make(typeof(T).Name, parent, x, z).AddComponent<T>();

    protected T Bin<T>(float x = 0f, float z = 0f) where T : Container
    {
        var bin = Add<T>(null, x, z);
        bin.m_FullIcon = Make("FullIcon", bin.transform);
        return bin;
    }

    protected void Play(float seconds = 0f)
    {
        root.gameObject.SetActive(true);
        Host.Run(seconds);
    }

    /// <summary>
    /// The hub that most jobs need: event bus, money text, the player, a fish bin and GameManager.
    /// </summary>
    protected GameManager NewGame(int money = 0)
    {
        Add<EventManager>();
        var ui = Add<MainUI>();
        ui.m_MoneyText = Add<Text>(ui.transform);
        var player = Add<Player>();
        player.tag = "Player";
        player.m_Money = money;
        player.m_FlyZoneTrans = Make("FlyZone", player.transform).transform;
        Make("Shadow", player.transform);
        // PlayerBody returns this collider.
        player.gameObject.AddComponent<Collider>();
        var fishBox = Add<Stackable>();
        fishBox.m_Type = PlayerAssets.FISH;
        // This box is m_FishBoxPrefab, which FishContainer.Initialize clones until the bin is
        // full.
        fishBox.m_IsReadyToCook = true;
        fishBox.m_StackingPoint = Make("StackingPoint", fishBox.transform).transform;
        var fishBin = Bin<FishContainer>(-4, 4);
        var gm = Add<GameManager>();
        gm.m_Player = player;
        gm.m_MainUI = ui;
        gm.m_FishBoxPrefab = fishBox.gameObject;
        gm.m_FishContainer = fishBin;
        gm.m_FxUpgrade = Make("FxUpgrade");
        gm.m_FxUpgrade.AddComponent<ParticleSystem>();
        gm.m_FxUpgrade.SetActive(false);
        gm.m_Seats = new Seat[0];
        return gm;
    }

    protected Collider PlayerBody(GameManager gm) => gm.m_Player.GetComponent<Collider>();
}
