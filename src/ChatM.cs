namespace ChatManagerShared
{

	/// <summary>
	/// Holds the program's logged-in session.
	/// </summary>
	public static class ChatM
	{
		public static ApiSession ApiSession { get; set; }
	}

}
