using RestSharp;

namespace ChatManagerShared
{

	/// <summary>
	/// A session with the backend; an empty Cookie means not logged in.
	/// </summary>
	public class ApiSession
	{
		public RestClient client;

		public string Cookie { get; set; }

		public ApiSession(string url)
		{
			client = new RestClient(url);
		}

		public ApiSession Clone() => (ApiSession)MemberwiseClone();

		/// <summary>
		/// Adds what every call of the session carries: its cookie.
		/// </summary>
		public void SetRequestTambahan(RestRequest request)
		{
			request.AddHeader("Cookie", Cookie);
		}
	}

}
