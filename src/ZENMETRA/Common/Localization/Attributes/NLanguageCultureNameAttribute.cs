/*
 * Three attributes share one settable Extension string. NLanguageCultureNameAttribute and
 * NLanguageExtensionAttribute only set it from their constructor, while the base leaves it unset.
 */
using System;

namespace ZENMETRA.Common.Localization.Attributes
{
	public class NLanguageCultureNameAttribute : NLanguageTypeAttribute
	{
		public NLanguageCultureNameAttribute(string extension) => this.Extension = extension;		
	}

	public class NLanguageTypeAttribute : Attribute
	{
		public string Extension { get; set; }
		public NLanguageTypeAttribute() { }
	}

	public class NLanguageExtensionAttribute : NLanguageTypeAttribute
	{
		public NLanguageExtensionAttribute(string extension) => this.Extension = extension;		
	}
}
