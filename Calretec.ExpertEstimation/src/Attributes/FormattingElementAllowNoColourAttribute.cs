/*
 * Field attribute that records a single flag saying whether the formatting element may have no
 * colour.
 */
using System;

namespace Calretec.ExpertEstimation.Attributes
{
	[AttributeUsage(AttributeTargets.Field)]
	public class FormattingElementAllowNoColourAttribute : Attribute
	{
		public bool AllowNoColour { get; }

		public FormattingElementAllowNoColourAttribute(bool allowNoColour)
		{
			AllowNoColour = allowNoColour;
		}
	}
}
