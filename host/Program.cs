// The host example, part 2: the start. Unity would load a battle scene and call the scripts; this
// builds the scene with 战场 and plays it. Arguments: the level name and the game-seconds to run.
using System;
using System.Globalization;

public static class Program
{
	public static int Main(string[] args)
	{
		string 关卡 = args.Length > 0 ? args[0] : "前院白天";
		float 秒 = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 300f;
		var 场 = 战场.建造(关卡);
		string 结果 = 场.开战(秒, Console.WriteLine);
		// What Unity would show in its console as errors.
		foreach (var l in UnityEngine.Engine.Log) if (l != null && (l.StartsWith("Error") || l.StartsWith("Exception"))) Console.Error.WriteLine(l);
		return 结果 == "未分胜负" ? 1 : 0;
	}
}
