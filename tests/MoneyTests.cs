/*
 * Tests for money: a MoneyStack pile collected by the player, the game manager's cheat, scale
 * pulse and timed despawn, and a Collectible that plays a sound and flies to the player's fly
 * zone. Each test builds its objects, calls Play, then triggers or calls the code and advances
 * time with Host.Run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MoneyTests : SceneTest
{
    [Fact]
    public void PlayerCollectsAPileTwentyANoteAndSkipsOneDestroyedBefore()
    {
        var gm = NewGame();
        gm.m_MoneyPrefab = Make("Note");
        var stack = Add<MoneyStack>(null, 5, 0);
        Play();
        // Three notes stack 0.1 apart on the pile at (5, 0, 0), so the third note is at height
        // 0.2.
        for (int i = 0; i < 3; i++) stack.AddMoney();
        Assert.Equal(new Vector3(5f, 0.2f, 0f), stack.transform.GetChild(2).position);
        // Destroying the middle note before collecting leaves two notes at 20 each, for 40 in
        // total. The pile is expected to end with no children.
        Object.Destroy(stack.transform.GetChild(1).gameObject);
        Host.Run(0.1f);
        stack.OnTriggerEnter(PlayerBody(gm));
        Host.Run(2f);
        Assert.Equal(40, gm.m_Player.m_Money);
        Assert.Equal("40", gm.m_MainUI.m_MoneyText.text);
        Assert.Equal(0, stack.transform.childCount);
    }

    [Fact]
    public void CheatMoneyCollectEffectAndDespawn()
    {
        // The game starts with 5 money, and the cheat adds 10000, giving "10005".
        var gm = NewGame(5);
        var go = Make("Coin");
        Play();
        gm.OnCheatMoney();
        Assert.Equal("10005", gm.m_MainUI.m_MoneyText.text);
        // The pulse is expected to reach about 1.5 scale at 0.2 s and return to one by 0.45 s.
        gm.PlayCollectEffect(go, 1f);
        Host.Run(0.2f);
        Assert.InRange(go.transform.localScale.x, 1.45f, 1.5f);
        Host.Run(0.25f);
        Assert.Equal(Vector3.one, go.transform.localScale);
        // Despawn after one second: the object still exists at 0.9 s and is gone by 1.1 s.
        gm.Despawn(go, 1f);
        Host.Run(0.9f);
        Assert.True(go != null);
        Host.Run(0.2f);
        Assert.True(go == null);
    }

    [Fact]
    public void ACollectibleSoundsAndFliesOnce()
    {
        var gm = NewGame();
        var music = Add<MusicManager>();
        var source = music.gameObject.AddComponent<AudioSource>();
        music.m_Clips = new[] { new AudioClip { name = "Coin" }, new AudioClip { name = "ClickFeedback" } };
        var item = Add<Collectible>();
        item.gameObject.AddComponent<Image>();
        Play();
        // Collecting moves the item under the fly zone and plays ClickFeedback once, without
        // looping. After 0.6 s the item sits at (0.6, 0.5, 30) at one-tenth scale.
        item.OnCollect();
        Assert.Same(gm.m_Player.m_FlyZoneTrans, item.transform.parent);
        Assert.Equal("ClickFeedback", source.clip.name);
        Assert.True(source.isPlaying && !source.loop);
        Host.Run(0.6f);
        Assert.Equal(new Vector3(0.6f, 0.5f, 30f), item.transform.position);
        Assert.True(Vector3.one * 0.1f == item.transform.localScale);
        // With the clip cleared, a second OnCollect is expected to play nothing and leave the item
        // where it is.
        source.clip = null;
        item.OnCollect();
        Host.Run(0.1f);
        Assert.Null(source.clip);
        Assert.Equal(new Vector3(0.6f, 0.5f, 30f), item.transform.position);
    }
}
