// The host program's part: starts the backend stand-in, logs in with the cookie given as the first
// argument (none: not logged in), runs one batch update of the JSON list read from standard input,
// then the periodic update every second for about three and a half seconds.
using ChatManagerShared;
using Newtonsoft.Json;
using PeldeZa;
using Serilog;
using Stubs;

Log.Logger = new LoggerConfiguration().MinimumLevel.Debug().WriteTo.Console().CreateLogger();
var backend = new BackendStub();
ChatM.ApiSession = new ApiSession(backend.Url) { Cookie = args.FirstOrDefault() };
var list = JsonConvert.DeserializeObject<List<AccountConditionRequrest>>(Console.In.ReadToEnd());
var updater = new AutoUpdateAgentCondition(TimeSpan.FromSeconds(1));
var result = await updater.BatchUpdateConditionsAsync(list);
Console.WriteLine($"Updated {result.Updated}, Failed {result.Failed}");
updater.request = () => Task.FromResult(list);
updater.Start();
await Task.Delay(3500);
updater.Stop();
foreach (var (id, condition) in backend.Conditions)
{
	Console.WriteLine($"{id}: {condition}");
}
