/*
 * Tests for unlocking: the EventManager bus, and LockedSpot, which takes the money in its
 * Requirement and then raises an EventUnlocked whose item and item_id choose what opens. Spot
 * builds such a spot with a button, a barrier object and a Surface. The tests trigger a spot with
 * the player or call Unlock directly, then check money, the game manager's unlocked parts and the
 * upgrade effect.
 */
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class UnlockTests : SceneTest
{
    LockedSpot Spot(string item, string id, int price)
    {
        var spot = Add<LockedSpot>();
        spot.m_Requirement = new Requirement { money = price };
        spot.m_Event = new EventUnlocked { item = item, item_id = id };
        spot.m_Button = Make("Button", spot.transform).transform;
        spot.m_ObjectToUnlock = Make("Barrier", spot.transform);
        Add<Surface>();
        return spot;
    }

    [Fact]
    public void EventBusCallsListenersByName()
    {
        Add<EventManager>();
        Play();
        int heard = 0;
        EventUnlocked received = null;
        // The listener is kept in a variable because StopListening is given the same delegate
        // instance that was registered.
        UnityAction listener = () => heard++;
        EventManager.StartListening("Open", listener);
        EventManager.StartListening(EventUnlocked.EVENT_NAME, (EventUnlocked ev) => received = ev);
        var sent = new EventUnlocked { item = "sushi", item_id = "1" };
        EventManager.TriggerEvent("Open");
        // The literal name "EventUnlocked" is expected to reach the listener registered under
        // EVENT_NAME and pass the same object. Triggering "Nobody" has no listener and must not
        // fail.
        EventManager.TriggerEvent("EventUnlocked", sent);
        EventManager.TriggerEvent("Nobody");
        EventManager.StopListening("Open", listener);
        EventManager.TriggerEvent("Open");
        Assert.Equal(1, heard);
        Assert.Same(sent, received);
    }

    [Fact]
    public void PlayerWithEnoughMoneyUnlocksTheSushiTable()
    {
        var gm = NewGame(500);
        gm.m_TableLockedSpot = Make("TableSpot");
        var spot = Spot("SushiTableUnlocked", "0", 300);
        Play();
        // The 300 is taken at once, leaving "200", but the table is expected to unlock only within
        // the next half second.
        spot.OnTriggerEnter(PlayerBody(gm));
        Assert.Equal("200", gm.m_MainUI.m_MoneyText.text);
        Assert.False(gm.m_SushiTableUnlocked);
        Host.Run(0.5f);
        Assert.True(gm.m_SushiTableUnlocked);
        Assert.False(gm.m_TableLockedSpot.activeSelf);
        Assert.False(spot.m_ObjectToUnlock.activeSelf);
        Assert.True(gm.m_FxUpgrade.activeSelf && gm.m_FxUpgrade.GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void EachItemKindReachesItsPart()
    {
        var gm = NewGame();
        gm.m_WokerLockedSpot = new[] { Make("Woker0"), Make("Woker1") };
        var spots = new[] { Spot("woker", "1", 0), Spot("sushi", "2", 0), Spot("sushi", "0", 0) };
        Play();
        // The "woker" spot with id "1" is expected to show the first woker spot and leave the
        // second hidden. The two sushi spots together are expected to give three sushi types,
        // while the table stays locked.
        foreach (LockedSpot spot in spots) spot.Unlock();
        Assert.True(gm.m_WokerLockedSpot[0].activeSelf);
        Assert.False(gm.m_WokerLockedSpot[1].activeSelf);
        Assert.Equal(3, gm.GetNumberOfSushiType());
        Assert.False(gm.m_SushiTableUnlocked);
    }

    [Fact]
    public void TooLittleMoneyChangesNothing()
    {
        var gm = NewGame(299);
        var spot = Spot("sushi", "0", 300);
        Play();
        // One short of the 300 price, entering changes neither the money, the barrier nor the
        // sushi types.
        spot.OnTriggerEnter(PlayerBody(gm));
        Host.Run(1f);
        Assert.Equal(299, gm.m_Player.m_Money);
        Assert.True(spot.m_ObjectToUnlock.activeSelf);
        Assert.Equal(0, gm.GetNumberOfSushiType());
    }

    [Fact]
    public void ASpotUnlocksOnceAndEveryUnlockPlaysTheEffect()
    {
        var gm = NewGame();
        var first = Spot("sushi", "0", 0);
        var second = Spot("sushi", "1", 0);
        Play();
        int unlocks = 0;
        EventManager.StartListening(EventUnlocked.EVENT_NAME, (EventUnlocked ev) => unlocks++);
        // The second Unlock of the same spot raises no event, so the count is 2. The effect that
        // was switched off is played again by the other spot's unlock.
        first.Unlock();
        first.Unlock();
        Host.Run(4f);
        gm.m_FxUpgrade.SetActive(false);
        second.Unlock();
        Assert.Equal(2, unlocks);
        Assert.True(gm.m_FxUpgrade.activeSelf);
    }
}
