/*
 * Lists, once per assembly, the resource enum types in use; at least one type is required.
 */
using ZENMETRA.Common.Localization.Resource;
using System;

namespace ZENMETRA.Common.Localization.Attributes
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = true)]
	public class NResourceEnumTypesAttribute : Attribute
	{
		public Type[] ResourceTypes { get; private set; }
		public NResourceEnumTypesAttribute(params Type[] resourceTypes)
		{
			if (resourceTypes == null)
			{
				throw new ArgumentNullException(nameof(resourceTypes));
			}

			// Applying the attribute with no arguments yields an empty params array, which throws
			// here with a translated message.
			if (resourceTypes.Length == 0)
			{
				throw new ArgumentOutOfRangeException(nameof(resourceTypes), string.Format(NLanguageResource.Translate(ResourceEnum.AtLeastOneValueRequired), nameof(resourceTypes)));
			}

			this.ResourceTypes = resourceTypes;
		}
	}
}
