/*
 * Null-or-empty tests for Guid values, where a nullable Guid counts as empty when it is null or
 * equals Guid.Empty.
 */
using System;

namespace Calretec.ExpertEstimation.Extensions
{
	public static class GuidExtensions
	{
		public static bool IsNotNullOrEmpty(this Guid? value)
		{
			return !value.IsNullOrEmpty();
		}

		public static bool IsNullOrEmpty(this Guid? value)
		{
			return (value == null) || value.Value.IsEmpty();
		}

		public static bool IsEmpty(this Guid value)
		{
			return value == Guid.Empty;
		}
	}
}
