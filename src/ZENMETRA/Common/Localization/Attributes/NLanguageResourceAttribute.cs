/*
 * Attribute pairing a resource name with a type, plus an optional Alias set by named argument.
 */
using System;

namespace ZENMETRA.Common.Localization.Attributes
{
	public class NLanguageResourceAttribute : Attribute
	{
		public string Resource { get; set; }
		public Type Type { get; set; }
		public string Alias { get; set; }
		public NLanguageResourceAttribute(string resource, Type type)
		{
			this.Resource = resource;
			this.Type = type;
		}
	}
}
