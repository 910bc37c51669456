/*
 * Field attribute giving a default colour for one colour profile type; AllowMultiple lets one
 * field carry a separate default per profile. The colour comes from either a named layout colour
 * resolved through LayoutColourMap or four explicit ARGB bytes. Attribute constructors run when
 * the attribute is retrieved by reflection, so any failure in the map lookup surfaces at that
 * point.
 */
using System;

namespace Calretec.ExpertEstimation.Attributes
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class FormattingElementDefaultColourAttribute : Attribute
	{
		public System.Windows.Media.Color DefaultColour { get; }
		public Enums.DefaultColourProfileType DefaultColourProfileType { get; }

		public FormattingElementDefaultColourAttribute(Enums.DefaultColourProfileType profileType, Enums.LayoutElementColour elementColour)
		{
			DefaultColourProfileType = profileType;
			DefaultColour = Enums.LayoutColourMap.Map[elementColour].Profile(profileType);
		}

		public FormattingElementDefaultColourAttribute(Enums.DefaultColourProfileType profileType, byte a, byte r, byte g, byte b)
		{
			DefaultColour = System.Windows.Media.Color.FromArgb(a, r, g, b);
			DefaultColourProfileType = profileType;
		}
	}
}
