/*
 * Gives an assembly one required, non-empty project collection name, which is placed first in the
 * error codes of its enums.
 */
using System;

namespace ZENMETRA.Common.ErrorRepository.Attributes
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
	public sealed class NProjectCollectionAttribute : StringAttribute
	{
		public NProjectCollectionAttribute(string projectCollectionName) : base(projectCollectionName)
		{
		}
	}
}
