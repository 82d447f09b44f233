/*
 * Tests for UpgradeSpot. Kitchen adds one chef at speed 4, and Spot builds a spot whose
 * Requirement holds an amount, a quest and a player position, with a hidden upgraded object and
 * Left and Right child positions. The spot's checks read the player model's currentLevel and core
 * and the player's x. When the requirement is met, the chef levels up, the upgraded object shows
 * and the button hides.
 */
using UnityEngine;
using Xunit;

public class UpgradeTests : SceneTest
{
    Chef chef;

    GameManager Kitchen()
    {
        var gm = NewGame();
        chef = Bin<Container>().gameObject.AddComponent<Chef>();
        chef.m_Speed = 4f;
        gm.m_Chef = new[] { chef };
        return gm;
    }

    UpgradeSpot Spot(int amount, int quest, int playerPos = 0)
    {
        var spot = Add<UpgradeSpot>();
        spot.m_Requirement = new Requirement { m_Amount = amount, m_Quest = quest, m_PlayerPos = playerPos };
        spot.m_Event = new EventUpgrade { item = "chef", item_id = "0" };
        spot.m_Button = Make("Button", spot.transform).transform;
        spot.m_ObjectToUnlock = Make("Upgraded", spot.transform);
        spot.m_ObjectToUnlock.SetActive(false);
        spot.m_PlayerPosition = Make("Positions", spot.transform).transform;
        Make("Left", spot.m_PlayerPosition);
        Make("Right", spot.m_PlayerPosition);
        return spot;
    }

    [Fact]
    public void UpgradeSpotLevelsUpItsChefOnce()
    {
        var gm = Kitchen();
        // Entering twice is expected to halve the speed only once, from 4 to 2. It is also
        // expected to save the model's core, 7, under the PlayerPrefs key "core".
        var spot = Spot(0, 1);
        gm.m_PlayerModel.core = 7;
        Play();
        spot.OnTriggerEnter(PlayerBody(gm));
        spot.OnTriggerEnter(PlayerBody(gm));
        Assert.Equal(2f, chef.m_Speed);
        Assert.True(spot.m_ObjectToUnlock.activeSelf);
        Assert.False(spot.m_Button.gameObject.activeSelf);
        Assert.Equal(7, PlayerPrefs.GetInt("core"));
    }

    [Fact]
    public void AGoalNeedsItsQuestDone()
    {
        var gm = Kitchen();
        // An amount of 5 at quest 1 fails on the first entry. After currentLevel is raised to 2,
        // the same entry unlocks.
        var spot = Spot(5, 1);
        Play();
        spot.OnTriggerEnter(PlayerBody(gm));
        Assert.False(spot.m_ObjectToUnlock.activeSelf);
        gm.m_PlayerModel.currentLevel = 2;
        spot.OnTriggerEnter(PlayerBody(gm));
        Assert.True(spot.m_ObjectToUnlock.activeSelf);
        Assert.Equal(2f, chef.m_Speed);
    }

    [Fact]
    public void AModelPastTheQuestOrAtItWithEnoughCoreUnlocksOnEnable()
    {
        var gm = Kitchen();
        // At level 1 with core 5, the amount-5 spot unlocks on enable and is itself deactivated,
        // and the amount-6 spot does not. The quest-0 spot unlocks despite needing 9.
        gm.m_PlayerModel.currentLevel = 1;
        gm.m_PlayerModel.core = 5;
        var atQuest = Spot(5, 1);
        var short1 = Spot(6, 1);
        var past = Spot(9, 0);
        Play();
        Assert.False(atQuest.gameObject.activeSelf);
        Assert.True(atQuest.m_ObjectToUnlock.activeSelf);
        Assert.True(past.m_ObjectToUnlock.activeSelf);
        Assert.False(short1.m_ObjectToUnlock.activeSelf);
    }

    [Theory]
    [InlineData(131, 2f, false)]
    [InlineData(131, 0.5f, true)]
    [InlineData(132, -2f, false)]
    [InlineData(132, -0.5f, true)]
    public void ThePlayerMustStandOnItsSideOfTheChef(int playerPos, float x, bool unlocks)
    {
        var gm = Kitchen();
        var spot = Spot(0, 1, playerPos);
        Play();
        gm.m_Player.transform.position = new Vector3(x, 0f, 0f);
        spot.OnTriggerEnter(PlayerBody(gm));
        Assert.Equal(unlocks, spot.m_ObjectToUnlock.activeSelf);
    }

    [Fact]
    public void TheButtonBobsAroundItsOwnHeight()
    {
        Kitchen();
        var spot = Spot(5, 1);
        // Starting at height 1, the button is expected to stay within 0.2 of it after half a
        // second.
        spot.m_Button.localPosition = new Vector3(0f, 1f, 0f);
        Play(0.5f);
        Assert.InRange(spot.m_Button.localPosition.y, 0.8f, 1.2f);
    }
}
