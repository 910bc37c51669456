/*
 * Field attribute that tags an enum field or other field with one FormattingElementArea value,
 * fixed at construction and read-only afterwards.
 */
using System;

namespace Calretec.ExpertEstimation.Attributes
{
	[AttributeUsage(AttributeTargets.Field)]
	public class FormattingElementAreaAttribute : Attribute
	{
		public Enums.FormattingElementArea FormattingElementArea { get; }

		public FormattingElementAreaAttribute(Enums.FormattingElementArea formattingElementArea)
		{
			FormattingElementArea = formattingElementArea;
		}
	}
}
