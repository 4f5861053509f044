/*
 * Contract for attempting a connection, with success as a bool, and giving a name.
 */
namespace ZENMETRA.Common.Types.Settings
{
	public interface INConnectionControl
	{
		bool Connect();

		string GetName();
	}
}
