/*
 * Runs the condition updater against a local stub backend. xUnit builds a new instance per test,
 * so each test gets its own stub, updater and list, and the constructor points the shared static
 * session at that stub.
 */
using ChatManagerShared;
using PeldeZa;
using Stubs;
using Xunit;
using static PeldeZa.AutoUpdateAgentCondition;

public class AutoUpdateAgentConditionTests
{
	private readonly BackendStub _backend = new();
	private readonly AutoUpdateAgentCondition _updater = new(TimeSpan.FromMilliseconds(100));
	private readonly List<AccountConditionRequrest> _list = new()
	{
		new() { Id = 1, Condition = ConditionEnum.Connected },
		new() { Id = 2, Condition = ConditionEnum.Error },
		new() { Id = 3 },
	};

	public AutoUpdateAgentConditionTests()
	{
		ChatM.ApiSession = new ApiSession(_backend.Url) { Cookie = "session=1" };
	}

	[Fact]
	public async Task BatchUpdatePostsTheListAndReturnsTheCounts()
	{
		var result = await _updater.BatchUpdateConditionsAsync(_list);
		// Entry 3 has no condition, so the stub skips it: 3 entries give 2 updated and 1 failed.
		Assert.Equal((2, 1), (result.Updated, result.Failed));
		Assert.Equal(ConditionEnum.Connected, _backend.Conditions[1]);
		Assert.Equal(ConditionEnum.Error, _backend.Conditions[2]);
	}

	[Fact]
	public async Task BatchUpdateNotLoggedInMakesNoCall()
	{
		ChatM.ApiSession.Cookie = "";
		var result = await _updater.BatchUpdateConditionsAsync(_list);
		Assert.Null(result.Updated);
		Assert.Null(result.Failed);
		Assert.Empty(_backend.Conditions);
	}

	[Fact]
	public async Task EachTickPostsWhatRequestSupplies()
	{
		int ticks = 0;
		// ticks++ == 0 holds only on the first call, so the first tick throws and a later tick
		// must still post.
		_updater.request = () => ticks++ == 0 ? throw new InvalidOperationException() : Task.FromResult(_list);
		_updater.Start();
		// Polls for up to 50 × 100 ms, stopping once both valid entries have arrived.
		for (int i = 0; i < 50 && _backend.Conditions.Count < 2; i++)
		{
			await Task.Delay(100);
		}
		_updater.Stop();
		Assert.Equal(2, _backend.Conditions.Count);
	}
}
