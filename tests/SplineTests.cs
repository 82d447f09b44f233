/*
 * Tests for objects that move along a spline. A ConveyorRunner, a SplineAnimator, a
 * SplineAnimatorClosestPoint and a SplineAnimatorCustomValue are placed on the Square spline with
 * a starting passedTime. After one short play step, each position or material float is compared.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SplineTests : SceneTest
{
    // A square conveyor: nodes at (0,0), (4,0), (4,4), (0,4); node i's custom value is i.
    Spline Square()
    {
        var spline = Add<Spline>();
        spline.nodes = new[] { (0f, 0f), (4f, 0f), (4f, 4f), (0f, 4f) }.Select((p, i) =>
        {
            var node = Add<SplineNode>(spline.transform, p.Item1, p.Item2);
            node.customValue = new Vector3(i, 0f, 0f);
            return node;
        }).ToList();
        return spline;
    }

    [Theory]
    [InlineData(ConveyorRunner.WrapMode.Continue, 4f, 2f)]
    [InlineData(ConveyorRunner.WrapMode.Loop, 4f, 2f)]
    [InlineData(ConveyorRunner.WrapMode.Once, 0f, 0f)]
    [InlineData(ConveyorRunner.WrapMode.PingPong, 2f, 4f)]
    public void ConveyorRunnerMovesAlongTheSplineAndWraps(ConveyorRunner.WrapMode mode, float x, float z)
    {
        var runner = Add<ConveyorRunner>();
        runner.spline = Square();
        runner.wrapMode = mode;
        runner.speed = 0.25f;
        runner.passedTime = 5.5f;
        Play();
        Assert.Equal(new Vector3(x, 0f, z), runner.transform.position);
        Assert.InRange(runner.passedTime, 5.51f, 5.52f);
    }

    // Past the end, Once stays at the end (the first node again) and PingPong comes back from it.
    [Theory]
    [InlineData(WrapMode.Once, 0f, 0f)]
    [InlineData(WrapMode.PingPong, 2f, 1.5f)]
    public void AnimatorsStopOrBouncePastTheEnd(WrapMode mode, float z, float custom)
    {
        var spline = Square();
        var regular = Add<SplineAnimator>();
        var amplitude = Add<SplineAnimatorCustomValue>();
        // Each animator gets a renderer with a shared material so the _Amplitude it writes can be
        // read back.
        amplitude.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(null);
        regular.spline = amplitude.spline = spline;
        regular.wrapMode = amplitude.wrapMode = mode;
        regular.passedTime = amplitude.passedTime = 4.5f;
        Play();
        Assert.Equal(new Vector3(0f, 0f, z), regular.transform.position);
        // The amplitude is the custom value times 2.4 plus 0.8. PingPong's 1.5 gives 4.4, and
        // Once's 0 gives 0.8.
        Assert.Equal(custom * 2.4f + 0.8f, amplitude.GetComponent<MeshRenderer>().material.GetFloat("_Amplitude"), 4);
    }

    [Fact]
    public void AnimatorsMoveTurnFollowAndSetTheirOwnAmplitude()
    {
        var spline = Square();
        var regular = Add<SplineAnimator>();
        regular.spline = spline;
        // At time 1.5 the regular animator is expected halfway between nodes 1 and 2, at (4, 0,
        // 2), facing +z along that side.
        regular.passedTime = 1.5f;
        var follower = Add<SplineAnimatorClosestPoint>();
        follower.spline = spline;
        // The follower's target at (4.2, 2) is nearest the spline at (4, 0, 2). With 400
        // iterations and a step of 0.01, it is expected within 0.05 of that point.
        follower.target = Make("Target", null, 4.2f, 2f).transform;
        follower.iterations = 400;
        follower.diff = 0.01f;
        var custom = Add<SplineAnimatorCustomValue>();
        custom.spline = spline;
        custom.passedTime = 1.5f;
        var shared = new Material(null);
        custom.gameObject.AddComponent<MeshRenderer>().sharedMaterial = shared;
        Play(2f / 60f);
        Assert.Equal(new Vector3(4f, 0f, 2f), regular.transform.position);
        Assert.Equal(Vector3.forward, regular.transform.forward);
        Assert.InRange(Vector3.Distance(follower.transform.position, new Vector3(4f, 0f, 2f)), 0f, 0.05f);
        // A custom value of 1.5, halfway between nodes 1 and 2, gives 1.5 * 2.4 + 0.8 = 4.4 on the
        // renderer's material. The shared material keeps 0, so the value goes to the renderer's
        // own material instance.
        Assert.Equal(1.5f * 2.4f + 0.8f, custom.GetComponent<MeshRenderer>().material.GetFloat("_Amplitude"), 4);
        Assert.Equal(0f, shared.GetFloat("_Amplitude"));
    }
}
