/*
 * Base for attributes that carry one required string, which is also their ToString result; an
 * unassigned value throws ArgumentNullException.
 */
using ZENMETRA.Common.Utils.Extensions;
using System;

namespace ZENMETRA.Common.ErrorRepository.Attributes
{
	public abstract class StringAttribute : Attribute
	{
		public StringAttribute(string value)
		{
			if (value.NotAssigned())
				throw new ArgumentNullException(nameof(value));
			this.Value = value;
		}

		public string Value { get; private set; }

		public override string ToString() => Value;
	}
}
