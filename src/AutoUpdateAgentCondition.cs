/*
 * Polls the request delegate on a repeating timer and posts the returned account condition list as
 * JSON to the account update-conditions service, then logs the updated and failed counts. Start
 * must be called after construction before any tick fires. Each post uses a clone of the shared
 * ChatM.ApiSession and is skipped while that session has no cookie.
 */
using ChatManagerShared;
using System.Net;
using System.Timers;

using RestSharp;

using Newtonsoft.Json;
using Serilog;

namespace PeldeZa
{
	public class AutoUpdateAgentCondition
	{
		private readonly System.Timers.Timer _timer;

		/// <summary>
		/// Supplies the entries for each tick; while it is null, every tick does nothing.
		/// </summary>
		public Func<Task<List<AccountConditionRequrest>>> request = null;

		public enum ConditionEnum
		{
			Disconnected = 0,
			Connected = 1,
			Error = 2
		}

		public AutoUpdateAgentCondition(TimeSpan interval)
		{
			_timer = new System.Timers.Timer(interval.TotalMilliseconds);
			_timer.Elapsed += OnTimedEvent;
			_timer.AutoReset = true; // Ensure the timer repeats at the set interval
		}

		public void Start() => _timer.Start();
		public void Stop() => _timer.Stop();

		/// <summary>
		/// async void: with AutoReset a slow tick can overlap the next one.
		/// </summary>
		private async void OnTimedEvent(Object sender, ElapsedEventArgs e)
		{
			if (request != null)
			{
				try
				{
					List<AccountConditionRequrest> req = await request();
					var result = await BatchUpdateConditionsAsync(req);
					if (result != null)
					{
						Log.Debug($"UpdateAgentCondition Succes {result.Updated}, Failed {result.Failed}");
					}
				}
				catch (Exception ex)
				{
					Log.Error("Error UpdateAgentCondition, " + ex.Message);
				}
			}
		}


		public async Task<AccountConditionResponse> BatchUpdateConditionsAsync(List<AccountConditionRequrest> saveRequest, bool CheckAccessDenied = true)
		{
			AccountConditionResponse Hasil = new AccountConditionResponse();
			try
			{
				// Without a cookie nothing is sent, and the caller gets an empty response whose
				// counts are null.
				if (string.IsNullOrEmpty(ChatM.ApiSession.Cookie))
				{
					return Hasil;
				}
				ApiSession session = ChatM.ApiSession.Clone();

				RestClient client = session.client;
				RestRequest request = new RestRequest("Services/Obsalin/Account/UpdateConditions", Method.Post);
				var body = JsonConvert.SerializeObject(saveRequest);
				request.AddJsonBody(body);

				session.SetRequestTambahan(request);

				var response = await client.ExecuteAsync<AccountConditionResponse>(request);
				Hasil = response.Data;
				// Only an OK status on a completed request returns the parsed counts; otherwise
				// the body is logged and null comes back, which the timer skips.
				if (response.StatusCode == HttpStatusCode.OK && response.ResponseStatus == ResponseStatus.Completed)
				{

					return Hasil;
				}
				Log.Error("Error UpdateAgentCondition, " + response.Content);
				return null;
			}
			catch (Exception ex)
			{
				Log.Error("Error UpdateAgentCondition, " + ex.Message);
			}
			// Reached only after an exception: this is still the empty response, or response.Data
			// if the call had already returned.
			return Hasil;
		}
	}
}
