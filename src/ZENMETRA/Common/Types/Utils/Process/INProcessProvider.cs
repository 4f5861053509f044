/*
 * Contract to set, read and clear a process id string.
 */
namespace ZENMETRA.Common.Types.Utils.Process
{
	public interface INProcessProvider
	{
		void SetProcessId( string applicationId );

		string GetProcessId( );

		void ClearProcessId( );
	}
}
