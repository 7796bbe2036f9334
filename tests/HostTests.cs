using UnityEngine;
using Xunit;

// The stand-in engine is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HostTests
{
    [Fact]
    public void The_host_battle_runs_from_the_start_button_to_a_result()
    {
        var 场 = 战场.建造();
        var 行 = new System.Collections.Generic.List<string>();
        string 结果 = 场.开战(300f, 行.Add);
        Assert.Equal("胜利", 结果);
        Assert.Contains(行, l => l.Contains("第 3 波"));
        Assert.Contains(行, l => l.Contains("种植 机枪豌豆"));
        Assert.Contains(行, l => l.Contains("死亡 钩索僵尸"));
        Assert.DoesNotContain(Engine.Log, l => l != null && l.StartsWith("Exception"));
    }
}
