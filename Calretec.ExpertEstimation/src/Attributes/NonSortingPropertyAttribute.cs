/*
 * Property marker attribute with no data; only its presence matters.
 */
using System;

namespace Calretec.ExpertEstimation.Attributes
{
	[AttributeUsage(AttributeTargets.Property)]
	public class NonSortingPropertyAttribute : Attribute { }
}
