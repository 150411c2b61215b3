/*
 * Kinds of change a job can undergo, with default values 0 to 2.
 */
namespace Valreren.Framework.Business.IBroker
{
	public enum JobChangeType
	{
		Create,
		Edit,
		Remove
	}
}
