/*
 * One formatting entry of the display section: the element it applies to, whether it overrides the
 * user preference, and its colour.
 */
using Calretec.ExpertEstimation.Enums;

using Color=System.Windows.Media.Color;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

public class ProjectPropertiesDisplayFormattingElementClientDataModel
{
	public ProjectPropertiesDisplayFormattingElementClientDataModel
	(
		FormattingElement formattingElement,
		bool overrideUserPreference,
		Color color
	)
	{
		FormattingElement = formattingElement;
		// The parameter overrideUserPreference is stored as Override. Color here is not nullable,
		// unlike ProjectFormattingElement.Color, so every entry of this type carries a colour.
		Override = overrideUserPreference;
		Color = color;
	}

	public FormattingElement FormattingElement { get; set; }
	public bool Override { get; set; }
	public Color Color { get; set; }
}
