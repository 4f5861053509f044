namespace ZENMETRA.Common.Types.Settings
{
	/// <summary>
	/// This interface method should be implemented derived or associated 
	/// class for <see cref="SettingsHostWrapper{TSettingsProviderType, TSettingsType}" />
	/// </summary>
	public interface INSettingsUpdatable
	{
		/// <summary>
		/// Takes the new settings through the same interface, so the implementer must cast to its
		/// own type.
		/// </summary>
		void UpdateSettings( INSettingsUpdatable newSettings );

        /// <summary>
        /// Code compared to tell whether settings changed or pass validation.
        /// </summary>
        string GetValidationCode();
	}
}
