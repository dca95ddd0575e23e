/*
 * One account's condition and note, posted in a batch condition update.
 */
namespace PeldeZa
{

	public class AccountConditionRequrest
	{
		public long? Id { get; set; }

		public AutoUpdateAgentCondition.ConditionEnum? Condition { get; set; }

		public string? NoteCondition { get; set; }
	}

}
