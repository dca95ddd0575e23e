// Stand-in for the backend server, which can't be had here: an HttpListener on a free loopback
// port serving POST Services/Obsalin/Account/UpdateConditions. Not part of the library.
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json;
using PeldeZa;

namespace Stubs
{
	public class BackendStub
	{
		private readonly HttpListener _listener = new();

		public string Url { get; }

		public Dictionary<long, AutoUpdateAgentCondition.ConditionEnum> Conditions = new();

		public BackendStub()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
			probe.Stop();
			_listener.Prefixes.Add(Url);
			_listener.Start();
			Task.Run(Serve);
		}

		private async Task Serve()
		{
			while (true)
			{
				var context = await _listener.GetContextAsync();
				var response = context.Response;
				if (context.Request.HttpMethod != "POST" || context.Request.Url.AbsolutePath != "/Services/Obsalin/Account/UpdateConditions")
				{
					response.StatusCode = 404;
				}
				else if (context.Request.Headers["Cookie"] == null)
				{
					response.StatusCode = 401;
				}
				else
				{
					var list = JsonConvert.DeserializeObject<List<AccountConditionRequrest>>(new StreamReader(context.Request.InputStream).ReadToEnd());
					int updated = 0;
					foreach (var entry in list.Where(entry => entry.Id != null && entry.Condition != null))
					{
						Conditions[entry.Id.Value] = entry.Condition.Value;
						updated++;
					}
					response.ContentType = "application/json";
					response.OutputStream.Write(System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { Updated = updated, Failed = list.Count - updated })));
				}
				response.Close();
			}
		}
	}
}
