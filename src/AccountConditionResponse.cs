/*
 * Counts of updated and failed entries, parsed from the update-conditions reply.
 */
namespace PeldeZa
{

	public class AccountConditionResponse
	{
		public int? Updated { get; set; }

		public int? Failed { get; set; }
	}

}
