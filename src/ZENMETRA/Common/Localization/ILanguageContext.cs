namespace ZENMETRA.Common.Localization
{
	/// <summary>
	/// Holds the current interface language for the running thread; set and get work on the same
	/// thread.
	/// </summary>
	public interface ILanguageContext
	{
		/// <summary>
		/// This method set current language to language in thread
		/// of native supported languages <see cref="LanguageTypeEnum"/>
		/// of ZENMETRA.Common
		/// </summary>
		void SetCurrentLanguage( LanguageTypeEnum language );


		/// <summary>
		/// This method return current language to language in thread
		/// of native supported languages <see cref="LanguageTypeEnum"/>
		/// of ZENMETRA.Common
		/// </summary>
		LanguageTypeEnum GetCurrentLanguage();
	}
}
