/*
 * Plain data holder for a tenant user: login name and password hash, tenant, chat and session
 * flags, level and optional dates.
 */
namespace PeldeZa
{

	public class ObsalinTenantUser
	{
		public int UserId { get; set; }
		public string Username { get; set; }
		public string PasswordHash { get; set; }
		public long? TenantId { get; set; }
		public string TnNm { get; set; }
		public bool Chat { get; set; }
		public bool Session { get; set; }
		public int Level { get; set; }
		public string LevelNm { get; set; }
		public DateTime? ExpireDate { get; set; }
		public DateTime? Date { get; set; }
	}

}
