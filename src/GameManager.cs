/*
 * Central singleton for the scene: it holds the player, UI, prefabs, seats, sushi table, chefs and
 * locked spots that other components reach through Instance. At Start it initializes the fish
 * container and subscribes to the table-unlocked, unlocked and upgrade events. Unlock events hide
 * the matching locked spot, raise the count of unlocked sushi kinds and play the upgrade effect,
 * while upgrade events level up a chef by index. It also answers seat, price and drink-station
 * queries, and offers a delayed destroy and a scale pulse for collected objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : Singleton<GameManager> {
    #region FIELDS

    public Player m_Player;
    public MainUI m_MainUI;
    public PlayerModel m_PlayerModel = new PlayerModel();
    public GameObject m_FishBoxPrefab;
    public GameObject m_Sushi1Prefab;
    public GameObject m_Sushi2Prefab;
    public GameObject m_CustomerPrefab;
    public GameObject m_MoneyPrefab;
    public GameObject m_FxStar;
    public GameObject m_FxUpgrade;
    public FishContainer m_FishContainer;
    
    public Sprite[] m_AssetsIconSprite;

    public bool m_SushiTableUnlocked;
    public SushiTable m_SushiTable;
    public CustomerManager m_CustomerManager;
    public Seat[] m_Seats;
    public Transform m_DoorExit;
    // PlayerAssets numbers that guests may order, and the price of each PlayerAssets kind.
    public List<int> m_AvailableSushiIndex = new List<int>();
    public int[] m_SushiPrice;

    // Lock spot
    public GameObject[] m_SeatLockedSpot;
    public GameObject[] m_FisherLockedSpot;
    public GameObject[] m_FisherUpgradeSpot;
    public GameObject[] m_ChefLockedSpot;
    public GameObject[] m_ChefUpgradeSpot;
    public GameObject m_TableLockedSpot;
    public GameObject[] m_WokerLockedSpot;
    public Worker m_Woker2;
    /// <summary>
    /// Count of unlocked sushi kinds, kept equal to the highest unlocked sushi id plus one and
    /// starting at 0.
    /// </summary>
    private int m_SushiTypeUnlocked;

    public Chef[] m_Chef;

    public OffscreenIndicator m_Indicator;

    #endregion FIELDS

    #region UNITY API

    // Use this for initialization
    void Start () {

		PreloadAssets();

		// This plain event is raised by OnUnlocked itself when the table is unlocked, which is how
		// m_SushiTableUnlocked gets set.
		EventManager.StartListening("SushiTableUnlocked", OnSushitableUnlocked);
        EventManager.StartListening(EventUnlocked.EVENT_NAME, OnUnlocked);
        EventManager.StartListening(EventUpgrade.EVENT_NAME, OnUpgrade);

    }

	// Update is called once per frame
	void Update () {
		
	}

    #endregion UNITY API

    #region FUNCTIONS

	void PreloadAssets()
    {
		m_FishContainer.Initialize();
    }

    #region SEAT

    // CHECK IF CAN SEAT
    public bool HasAnySeatAvailable()
    {
        return GetFreeSeat() != null;
    }

    /// <summary>
    /// Scans in array order and returns the first unoccupied seat, or null when every seat is taken
    /// or the array is empty.
    /// </summary>
    public Seat GetFreeSeat()
    {
        foreach (Seat seat in m_Seats)
        {
            if (!seat.m_IsOccupied)
            {
                return seat;
            }
        }
        return null;
    }

    #endregion SEAT

    #region Sushitable

    public void OnSushitableUnlocked()
    {
        m_SushiTableUnlocked = true;
    }

    #endregion SUSHITABLE

    public void OnUnlocked(EventUnlocked ev)
    {
        // The "woker" test runs first, so an item containing both "woker" and "sushi" is handled
        // as a worker; item_id must parse as an int and index m_WokerLockedSpot, or the call
        // throws.
        if (ev.item.IndexOf("woker") >= 0)
        {
            int id = int.Parse(ev.item_id);
            if(m_WokerLockedSpot[id] != null)
            {
                m_WokerLockedSpot[id].SetActive(false);
            }
        }
        else if (ev.item.Equals("SushiTableUnlocked"))
        {
            if (m_TableLockedSpot != null)
            {
                m_TableLockedSpot.SetActive(false);
            }

            m_FxUpgrade.transform.position = new Vector3(0, 0.95f, 0);
            m_FxUpgrade.SetActive(true);
            m_FxUpgrade.GetComponent<ParticleSystem>().Play();
            // Re-raises the item name as a parameterless event, which reaches
            // OnSushitableUnlocked.
            EventManager.TriggerEvent(ev.item);
        }
        else if (ev.item.IndexOf("sushi") >= 0)
        {
            int id = int.Parse(ev.item_id);
            // Only raises the count: unlocking id 2 sets it to 3, and a later unlock of id 0
            // leaves it at 3.
            if (m_SushiTypeUnlocked < id + 1)
            {
                m_SushiTypeUnlocked = id + 1;
            }
        }

        // Every unlock plays the effect at the same world point, whatever was unlocked.
        m_FxUpgrade.transform.position = new Vector3(0, 0.95f, 0);
        m_FxUpgrade.SetActive(true);
        m_FxUpgrade.GetComponent<ParticleSystem>().Play();
    }

    public void OnUpgrade(EventUpgrade ev)
    {
        // item_id is parsed as an index into m_Chef.
        m_Chef[int.Parse(ev.item_id)].OnLevelUp();
    }

    /// <summary>
    /// A quest's objective is done once the player model has moved past that quest.
    /// </summary>
    public static bool IsObjectiveDone(int quest, int chef)
    {
        // Example: with currentLevel 3, quests 0, 1 and 2 report done and quest 3 does not.
        return Instance.m_PlayerModel.currentLevel > quest;
    }

    public static Chef GetMyChef()
    {
        return Instance.m_Chef[0];
    }

    public int GetSushiPrice(PlayerAssets type)
    {
        // The enum value indexes m_SushiPrice, so the array must follow the PlayerAssets order.
        return m_SushiPrice[(int)type];
    }

    /// <summary>
    /// The first drink station of the unlocked sushi table that still shows a wrapped sushi.
    /// </summary>
    public SushiSlot GetFullDrinkStation()
    {
        // Returns null while the table is locked or no station holds a wrapped sushi.
        if (m_SushiTableUnlocked)
        {
            foreach (SushiSlot slot in m_SushiTable.m_DrinkStations)
            {
                if (slot.FindTopWrapSushi() != null)
                {
                    return slot;
                }
            }
        }
        return null;
    }

    public int GetNumberOfSushiType()
    {
        return m_SushiTypeUnlocked;
    }

    public void Despawn(GameObject go, float delay)
    {
        // The coroutine runs on this object, and WaitForSeconds counts scaled time.
        StartCoroutine(DeSpawnAfterSeconds(go, delay));
    }

    IEnumerator DeSpawnAfterSeconds(GameObject go, float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(go);
    }

    public void PlayCollectEffect(GameObject go, float oriScale)
    {
        // Cancelling running tweens and resetting scale first keeps repeated collects from growing
        // the object; with oriScale 1 it goes 1 to 1.5 and back over the ping-pong, then is set
        // back to exactly 1.
        LeanTween.cancel(go);
        go.transform.localScale = Vector3.one * oriScale;
        LeanTween.scale(go, Vector3.one * (oriScale + .5f), 0.2f).setLoopPingPong(1).setOnComplete(() =>
        {
            go.transform.localScale = Vector3.one * oriScale;
        });
    }



    public void OnCheatMoney()
    {
        // Passes no source object, only the amount.
        m_Player.CollectCoin(null, 10000);
    }

    #endregion FUNCTIONS


}
