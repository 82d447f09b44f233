/*
 * Tests for moving boxes between containers, workers and chefs. NewWorker builds a worker tagged
 * Worker with a stack root, a collider and a stack limit. Box builds a Stackable of a given type
 * with a stacking point, and NewChef adds a Chef to a Container from Bin. Each test places boxes
 * directly or through trigger calls, advances play, and checks counts, stack order, positions,
 * energy or progress bars. In the last test, the test itself calls trigger enter and exit as the
 * worker crosses a radius around the fish container.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class KitchenTests : SceneTest
{
    Worker NewWorker(int maxStack)
    {
        var worker = Add<Worker>(null, 4, 4);
        worker.tag = "Worker";
        worker.m_StackRoot = Make("Stack", worker.transform).transform;
        worker.m_MaxStack = maxStack;
        worker.gameObject.AddComponent<Collider>();
        return worker;
    }

    /// <summary>
    /// By default a box is fish and ready to cook, which is what PopAsset with no type is expected
    /// to take.
    /// </summary>
    GameObject Box(PlayerAssets type = PlayerAssets.FISH, bool ready = true)
    {
        var box = Add<Stackable>();
        box.m_Type = type;
        box.m_IsReadyToCook = ready;
        box.m_StackingPoint = Make("StackingPoint", box.transform).transform;
        return box.gameObject;
    }

    /// <summary>
    /// The Chef shares its GameObject with a Container, so chef.GetComponent&lt;Container&gt;()
    /// reaches the bin the chef works from.
    /// </summary>
    Chef NewChef(PlayerAssets type, float x = 4f, float z = 4f)
    {
        var chef = Bin<Container>(x, z).gameObject.AddComponent<Chef>();
        chef.m_Type = type;
        chef.m_Speed = 1f;
        chef.m_ProgressImage = Add<Image>(chef.transform);
        return chef;
    }

    [Fact]
    public void ContainerFillsSlotBySlotAndHandsEachBoxOnceFromTheTop()
    {
        var bin = Bin<Container>();
        bin.m_Width = 2;
        bin.m_Depth = 1;
        var worker = NewWorker(3);
        Play();
        var boxes = Enumerable.Range(0, 4).Select(i => Box()).ToArray();
        foreach (GameObject box in boxes) bin.AddBoxNoAnim(box);
        Assert.Equal(4, bin.Count());
        // Four boxes in a two-slot bin are expected to fill it, report no free slot and show the
        // full icon.
        Assert.True(bin.IsFull() && !bin.HasFreeSlot() && bin.m_FullIcon.activeSelf);
        // With two slots per layer, box 0 takes x 0 and box 1 takes x -0.6 at height 1.27. Box 2
        // starts the next layer 0.1 higher at x 0 again.
        Assert.Equal(new Vector3(-0.6f, 1.27f, 0.45f), boxes[1].transform.localPosition);
        Assert.Equal(new Vector3(0f, 1.37f, 0.45f), boxes[2].transform.localPosition);
        // A worker with room for three is expected to take boxes 3, 2 and 1 from the top within a
        // second, leaving box 0. Box 1 was taken last, so it is on top of the worker's stack.
        bin.OnTriggerEnter(worker.GetComponent<Collider>());
        Host.Run(1f);
        Assert.True(worker.IsStackFull());
        Assert.Equal(1, bin.Count());
        Assert.False(bin.m_FullIcon.activeSelf);
        Assert.Same(boxes[1], worker.PopAsset(PlayerAssets.FISH));
        // Box 0 is the only one left, so Pop returns it, and a further Pop on the empty bin
        // returns null.
        Assert.Same(boxes[0], bin.Pop());
        Assert.True(bin.IsEmpty());
        Assert.Null(bin.Pop());
        bin.OnTriggerExit(worker.GetComponent<Collider>());
        // A flying add is expected to land box 0 back in the first slot, at (0, 1.27, 0.45),
        // within about a second.
        bin.AddBox(boxes[0], FlyingType.FLYING, 1f);
        Host.Run(1.1f);
        Assert.InRange(Vector3.Distance(new Vector3(0f, 1.27f, 0.45f), boxes[0].transform.localPosition), 0f, 1e-4f);
    }

    [Fact]
    public void WorkerPopsByTypeAndByReadyToCook()
    {
        var worker = NewWorker(3);
        Play();
        var fish = Box();
        var sushi = Box(PlayerAssets.SUSHI1, false);
        worker.AddStackable(fish);
        worker.AddStackable(sushi);
        // Each new box is placed at the stacking point of the box below it.
        Assert.Equal(fish.GetComponent<Stackable>().m_StackingPoint.localPosition, sushi.transform.localPosition);
        Assert.Null(worker.PopAsset(PlayerAssets.SUSHI2));
        // PopAsset with no type skips the unready sushi on top and takes the fish. It then returns
        // null although the sushi remains, and only a typed PopAsset reaches the sushi.
        Assert.Same(fish, worker.PopAsset());
        Assert.Null(worker.PopAsset());
        Assert.Same(sushi, worker.PopAsset(PlayerAssets.SUSHI1));
        Assert.True(worker.IsStackEmpty());
        // With every stacking point 0.3 up, the first box sits at the root and each next one 0.3
        // higher, so the third sits at 0.6.
        var stack = new[] { Box(), Box(), Box() };
        foreach (GameObject box in stack)
        {
            box.GetComponent<Stackable>().m_StackingPoint.localPosition = Vector3.up * 0.3f;
            worker.AddStackable(box);
        }
        Assert.InRange(Vector3.Distance(Vector3.up * 0.6f, stack[2].transform.localPosition), 0f, 1e-4f);
    }

    [Fact]
    public void ChefWithFishAddsEnergyEveryWaitUpToFull()
    {
        var gm = NewGame();
        gm.m_Player.m_MaxEnergy = 2;
        var chef = NewChef(PlayerAssets.FISH_ENERGY);
        Play();
        Assert.Equal(0, gm.m_Player.m_Energy);
        // A single box is expected to raise energy to 1 at once and to 2 a second later. Two
        // further seconds leave it at the maximum of 2, and OnLevelUp halves m_Speed from 1 to
        // 0.5.
        chef.GetComponent<Container>().AddBoxNoAnim(Box());
        Host.Run(0.1f);
        Assert.Equal(1, gm.m_Player.m_Energy);
        Host.Run(1f);
        Assert.Equal(2, gm.m_Player.m_Energy);
        Host.Run(2f);
        Assert.Equal(2, gm.m_Player.m_Energy);
        chef.OnLevelUp();
        Assert.Equal(0.5f, chef.m_Speed);
    }

    [Fact]
    public void ProgressChefFillsItsBarAndChangesItsColour()
    {
        var chef = NewChef(PlayerAssets.PROGRESS_FISH);
        chef.m_Prefab = Add<Image>().gameObject;
        Play();
        // At speed 1 the bar is expected to be partly filled at 0.3 s, with m_Prefab hidden, and
        // full and green by 0.7 s.
        chef.GetComponent<Container>().AddBoxNoAnim(Box());
        Host.Run(0.3f);
        Assert.False(chef.m_Prefab.activeSelf);
        Assert.InRange(chef.m_ProgressImage.fillAmount, 0.1f, 0.99f);
        Host.Run(0.4f);
        Assert.Equal(1f, chef.m_ProgressImage.fillAmount);
        Assert.Equal(Color.green, chef.m_ProgressImage.color);
    }

    [Theory]
    [InlineData(typeof(Worker1), "m_CollectFishPos", 0)]
    [InlineData(typeof(Worker2), "m_DeliveryPos", 1)]
    public void WorkerCarriesBoxesToItsChefAndGoesBackForMore(Type kind, string pickUp, int chefIndex)
    {
        var gm = NewGame();
        var grill = Bin<Container>(2, 4);
        // The grill is capped at 16, and the test expects exactly 16 boxes at the chosen chef once
        // the fish container is empty.
        grill.m_Max = 16;
        gm.m_FishContainer.m_Grill = grill;
        var chefs = new[] { NewChef(PlayerAssets.FISH_ENERGY), NewChef(PlayerAssets.FISH_ENERGY, 4, 7) };
        var worker = NewWorker(4);
        worker.gameObject.AddComponent<NavMeshAgent>();
        var part = worker.gameObject.AddComponent(kind);
        foreach (var (field, value) in new (string, object)[] { ("m_Animator", worker.gameObject.AddComponent<Animator>()), (pickUp, gm.m_FishContainer.transform),
            ("m_Chef1Transform", chefs[0].transform), ("m_Chef2Transform", chefs[1].transform), ("m_Con1", gm.m_FishContainer), ("m_Con2", grill) })
            kind.GetField(field).SetValue(part, value);
        Play();
        bool inside = false;
        // The loop runs thirty seconds in 0.1-second steps. A trigger call is made only when the
        // worker crosses the 1-unit radius, so the calls always alternate and begin with enter.
        for (int i = 0; i < 300; i++)
        {
            Host.Run(0.1f);
            Vector3 d = worker.transform.position - gm.m_FishContainer.transform.position;
            if (inside != d.magnitude < 1f) gm.m_FishContainer.GetType().GetMethod(inside ? "OnTriggerExit" : "OnTriggerEnter").Invoke(gm.m_FishContainer, new object[] { worker.GetComponent<Collider>() });
            inside = d.magnitude < 1f;
        }
        Assert.True(gm.m_FishContainer.IsEmpty());
        Assert.Equal(16, chefs[chefIndex].GetComponent<Container>().Count());
        Assert.True(worker.IsStackEmpty());
    }
}
