/*
 * Lists the natively supported languages as byte values from 0 to 4. Attributes give each member a
 * display name, a culture name and an extension.
 */
using ZENMETRA.Common.Localization.Attributes;

namespace ZENMETRA.Common.Localization
{
	/// <summary>
	/// Native language types supported byt ZENMETRA.Common
	/// </summary>
	public enum LanguageTypeEnum : byte
	{
		[NEnumDisplay( "Türkçe" )]
		[NLanguageCultureName( "tr-TR" )]
		[NLanguageExtension("")]
		Turkish = 0,

		[NEnumDisplay( "English" )]
		[NLanguageCultureName( "en-US" )]
		[NLanguageExtension( "en" )]
		English = 1,

		[NEnumDisplay( "Pусский" )]
		[NLanguageCultureName( "ru-RU" )]
		[NLanguageExtension( "ru" )]
		Russian = 2,

		/// <summary>
		/// Azeri has two entries, told apart by script in both the culture name and the extension.
		/// </summary>
		[NEnumDisplay( "Azeri Latin" )]
		[NLanguageCultureName( "az-Latn-AZ" )]
		[NLanguageExtension( "az-Latn" )]
		AzeriLatin = 3,

		[NEnumDisplay( "Azeri Cyrl" )]
		[NLanguageCultureName( "az-Cyrl-AZ" )]
		[NLanguageExtension( "az-Cyrl" )]
		AzeriCyrl = 4,
	}
}
