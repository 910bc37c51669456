/*
 * Field attribute storing one read-only flag that marks the element as belonging to the other
 * resource type.
 */
using System;

namespace Calretec.ExpertEstimation.Attributes
{
	[AttributeUsage(AttributeTargets.Field)]
	public class FormattingElementForOtherResourceTypeAttribute : Attribute
	{
		public bool IsForOtherResourceType { get; }

		public FormattingElementForOtherResourceTypeAttribute(bool isForOtherResourceType)
		{
			IsForOtherResourceType = isForOtherResourceType;
		}
	}
}
