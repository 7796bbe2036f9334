using UnityEngine;
using Xunit;

// The stand-in engine is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EngineTests
{
    [Fact]
    public void 空格_goes_once_its_owner_is_destroyed()
    {
        Engine.Reset();
        var owner = new GameObject("owner");
        var helper = new GameObject("helper").AddComponent<AI_空格ai>();
        helper.主人 = owner;
        Engine.Step(0.02f);
        Assert.True(helper != null);
        Object.Destroy(owner);
        Engine.Step(0.02f);
        Engine.Step(0.02f);
        Assert.True(helper == null);
    }
}
