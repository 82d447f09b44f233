/*
 * Tests for the guest loop: Restaurant assembles one seat with an order canvas, a customer prefab,
 * an exit door, prices, icons and a customer manager, and then the tests advance play and check
 * seating, the order rows and where the guest is sent. Guests counts only customers that hold a
 * seat, so a customer without one, such as the prefab in NoFreeSeatSendsNobody, is not counted.
 * Each test calls Restaurant before Play, so the manager's fields are already filled when play
 * begins.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class GuestTests : SceneTest
{
    Seat seat;
    Customer prefab;

    /// <summary>
    /// The canvas children are Title and then Panel, so GetChild(1) is the Panel and its child 0 is
    /// the Row. The Row starts with one Text and one Image, and the first test later expects three
    /// Text/Image pairs there.
    /// </summary>
    GameManager Restaurant()
    {
        var gm = NewGame();
        seat = Add<Seat>(null, 0, 2);
        seat.m_OrderCanvas = Add<Canvas>(seat.transform).gameObject;
        Make("Title", seat.m_OrderCanvas.transform);
        var row = new GameObject("Row", typeof(RectTransform));
        row.transform.SetParent(Make("Panel", seat.m_OrderCanvas.transform).transform, false);
        Add<Text>(row.transform);
        Add<Image>(row.transform);
        prefab = Add<Customer>(null, 0, -5);
        prefab.gameObject.AddComponent<NavMeshAgent>();
        prefab.gameObject.AddComponent<NavMeshObstacle>();
        prefab.gameObject.AddComponent<Animator>();
        prefab.m_Bodies = new[] { Make("Body", prefab.transform) };
        prefab.m_Heads = new[] { Make("Head", prefab.transform) };
        prefab.m_Chopstick = Make("Chopstick", prefab.transform);
        gm.m_Seats = new[] { seat };
        gm.m_CustomerPrefab = prefab.gameObject;
        gm.m_DoorExit = Make("Door", null, 0, -5).transform;
        // Only sushi types 1 and 2 can be offered, and with the price table {0, 3, 5, 0} they cost
        // 3 and 5. The price and icon arrays are indexed by sushi type.
        gm.m_AvailableSushiIndex = new System.Collections.Generic.List<int> { 1, 2 };
        gm.m_SushiPrice = new[] { 0, 3, 5, 0 };
        gm.m_AssetsIconSprite = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        gm.m_CustomerManager = Add<CustomerManager>();
        return gm;
    }

    Customer[] Guests() => Object.FindObjectsOfType<Customer>().Where(c => c.m_Seat != null).ToArray();

    [Fact]
    public void AGuestSitsOrdersLeavesAndTheNextOneComes()
    {
        var gm = Restaurant();
        gm.m_SushiTableUnlocked = true;
        gm.m_SushiTable = Add<SushiTable>(null, 3, 2);
        gm.m_SushiTable.m_DrinkStations = new[] { Add<SushiSlot>(gm.m_SushiTable.transform) };
        GameObject sushi = Make("WrappedSushi", gm.m_SushiTable.m_DrinkStations[0].transform);
        // The test expects exactly one seated guest after 4.5 seconds of play.
        Play(4.5f);
        Customer guest = Guests().Single();
        Assert.True(seat.m_IsOccupied);
        Assert.True(guest.m_Animator.GetBool(CustomerAnimation.isSitting));
        Transform panel = seat.m_OrderCanvas.transform.GetChild(1);
        Transform row = panel.GetChild(0);
        // Each order row is read back as "quantity x icon index": even children hold the Text and
        // odd children hold the Image. The icon's index in m_AssetsIconSprite stands for the type,
        // so 2 of type 1 reads "2 x 1".
        var shown = Enumerable.Range(0, 3).Select(i => row.GetChild(2 * i).GetComponent<Text>().text + " x " + System.Array.IndexOf(gm.m_AssetsIconSprite, row.GetChild(2 * i + 1).GetComponent<Image>().sprite));
        Assert.Equal(guest.m_CustomerNeed.m_OrderList.Select(o => o.m_Quantity + " x " + (int)o.m_Type), shown);
        Assert.True(panel.gameObject.activeSelf);
        // The three quantity texts are expected 90 apart, centred on zero.
        Assert.Equal(new[] { -90f, 0f, 90f }, Enumerable.Range(0, 3).Select(i => row.GetChild(2 * i).localPosition.x));
        // After 19 more seconds the wrapped sushi on the only drink station is expected to be used
        // up, the panel hidden and the guest sent to the exit. A second guest should already
        // occupy the freed seat.
        Host.Run(19f);
        Assert.Equal(6, row.childCount);
        Assert.False(sushi.activeSelf);
        Assert.Null(gm.GetFullDrinkStation());
        Assert.False(panel.gameObject.activeSelf);
        Assert.Equal(gm.m_DoorExit.position, guest.GetComponent<NavMeshAgent>().destination);
        Assert.Equal(2, Guests().Length);
        Assert.True(seat.m_IsOccupied);
    }

    [Fact]
    public void AnOrderIsPricedAndReadAsTheRulesSay()
    {
        var gm = Restaurant();
        // With no seats, no guest is sent in, so the prefab's own order can be tested alone.
        gm.m_Seats = new Seat[0];
        Play();
        prefab.RandomOrder();
        var orders = prefab.m_CustomerNeed.m_OrderList;
        // The bill counts only the first two orders, plus one. For example, 2 of type 1 and 1 of
        // type 2 give 2*3 + 1*5 + 1 = 12.
        int price = orders[0].m_Quantity * gm.GetSushiPrice(orders[0].m_Type) + orders[1].m_Quantity * gm.GetSushiPrice(orders[1].m_Type) + 1;
        // m_MoneyToPay is non-public, so it is read through reflection.
        Assert.Equal(price, typeof(Customer).GetField("m_MoneyToPay", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(prefab));
        // The third order may repeat an earlier type, and GetSushiNeed is expected to report the
        // quantity of the first order of that type.
        Assert.Equal(orders.First(o => o.m_Type == orders[2].m_Type).m_Quantity, prefab.GetSushiNeed(orders[2].m_Type));
        Assert.Equal(0, prefab.GetSushiNeed(PlayerAssets.MONEY));
        Assert.False(prefab.m_CustomerNeed.IsFullfilled());
        // Zeroing every quantity is all IsFullfilled needs to report true.
        orders.ForEach(o => o.m_Quantity = 0);
        Assert.True(prefab.m_CustomerNeed.IsFullfilled());
    }

    [Fact]
    public void NoFreeSeatSendsNobody()
    {
        var gm = Restaurant();
        // Marking the only seat occupied before play leaves no free seat, so after a second
        // GetFreeSeat returns null and no seated guest exists.
        seat.m_IsOccupied = true;
        Play(1f);
        Assert.False(gm.HasAnySeatAvailable());
        Assert.Null(gm.GetFreeSeat());
        Assert.Empty(Guests());
    }
}
