/*
 * Attaches project initials and a resource enum type to an enum, and checks the given resource
 * enum for duplicate error codes as soon as the attribute is constructed. Each field of the
 * resource enum is read for its NProjectErrorCodeAttribute, and fields without one are skipped.
 * The rest are grouped by the code's text, and any group of two or more fields makes the
 * constructor throw, listing the repeated codes.
 */
using ZENMETRA.Common.Localization.Resource;
using ZENMETRA.Common.Utils.Extensions;
using System;
using System.Linq;

namespace ZENMETRA.Common.ErrorRepository.Attributes
{
	[AttributeUsage(AttributeTargets.Enum, AllowMultiple = false)]
	public class NProjectInitialsAttribute : StringAttribute
	{
		private void ValidateResourceEnum()
		{
			var lstRes = ResEnumType
							.GetFields()
							.Select(fld => new { FldInfo = fld, ErrNoAttribute = fld.GetCustomAttributes(typeof(NProjectErrorCodeAttribute), false).FirstOrDefault() })
							.Where(fld => fld.ErrNoAttribute.Assigned())
							.GroupBy(fld => { return ((NProjectErrorCodeAttribute)fld.ErrNoAttribute).ToString(); })
							.Select(grp => new
							{
								ErrorCode = grp.Key,
								Items = grp.ToList()
							})
							.Where(grp => grp.Items.Count > 1)
							.ToList();

			if (lstRes.Count > 0)
			{
				var arrRes = lstRes.Select(grp => grp.ErrorCode).ToArray();
				throw new Exception(Translator.Translate(ResourceEnum.ErrInResEnumImpl, true, ResEnumType.Name, string.Join(",", arrRes), Environment.NewLine).Value);
			}
		}

		/// <summary>
		/// The null check comes before validation because ValidateResourceEnum dereferences
		/// ResEnumType.
		/// </summary>
		public NProjectInitialsAttribute(string projectInitials, Type resEnumType) : base(projectInitials)
		{
			if (resEnumType == null)
			{
				throw new ArgumentNullException(nameof(resEnumType));
			}

			this.ResEnumType = resEnumType;

			ValidateResourceEnum();
		}

		public Type ResEnumType { get; private set; }
	}
}
