/*
 * Field marker attribute with no data; only its presence matters.
 */
using System;

namespace Calretec.ExpertEstimation.Attributes
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SupportsReplaceAttribute : Attribute { }
}
