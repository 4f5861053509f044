/*
 * Describes a settings class as a tree. Each node holds assembly and type names, its kind, its
 * setting attribute, its localized attributes, enum values, an underlying type and child property
 * types.
 */
using System;
using System.Collections.Generic;

namespace ZENMETRA.Common.Types.Settings
{
	public interface ISettingsClassTypeDTOBase
	{
		string AssemblyTitle { get; set; }

		string AssemblyName { get; set; }

		string TypeName { get; set; }

		ISettingsClassTypeDTOBase UnderlyingTypeBase { get; set; }

		SettingsClassPropertyTypes ClassType { get; set; }

		NSettingAttribute Attribute { get; set; }

		string MemberName { get; set; }

		List<EnumNameValueDTO> EnumValues { get; set; }

		List<ISettingsClassTypeDTOBase> PropertyTypesBase { get; set; }

		string Version { get; set; }

		NSettingsDisplayNameAttribute[] LocalizedDisplayNameAttribute { get; set; }

		NSettingsCategoryAttribute[] LocalizedCategoryAttribute { get; set; }

		NSettingsDescriptionAttribute[] LocalizedDescriptionAttribute { get; set; }
	}

	/// <summary>
	/// T must itself be a node, so the typed UnderlyingType and PropertyTypes links keep the tree
	/// uniform.
	/// </summary>
	public interface ISettingsClassTypeDTO<T> : ISettingsClassTypeDTOBase
		where T : ISettingsClassTypeDTOBase
	{
		T UnderlyingType { get; set; }

		List<T> PropertyTypes { get; set; }
	}
}
