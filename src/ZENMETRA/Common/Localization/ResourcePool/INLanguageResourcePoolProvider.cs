using System;

namespace ZENMETRA.Common.Localization.ResourcePool
{
	/// <summary>
	/// This interface will be implemented in derived 
	/// applications 
	/// </summary>
	public interface INLanguageResourcePoolProvider
	{
		/// <summary>
		/// Extra resource assemblies of the application, joined with the common resources in the
		/// pool.
		/// </summary>
		NLanguageResourceAssemblyInfo[] GetExtensionResources();

		string GetAppType();

		/// <summary>
		/// The version is a decimal, so a value such as 1.2 compares as a number.
		/// </summary>
		decimal GetAppVersion();

		/// <summary>
		/// Null when the application runs without a tenant.
		/// </summary>
		Guid? GetTenantId();

		string GetConnectionString();
	}
}
