/*
 * Contract for types that can return a display name string.
 */
namespace ZENMETRA.Common.Localization
{
	public interface IEnumDisplayName
	{
		string GetDisplayName();
	}
}
