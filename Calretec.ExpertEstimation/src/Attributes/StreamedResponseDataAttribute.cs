/*
 * Interface marker attribute with no data; only its presence matters.
 */
using System;

namespace Calretec.ExpertEstimation.Attributes
{
	[AttributeUsage(AttributeTargets.Interface)]
	public class StreamedResponseDataAttribute : Attribute { }
}
