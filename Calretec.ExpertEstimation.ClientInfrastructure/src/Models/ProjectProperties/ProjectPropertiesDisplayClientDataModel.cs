/*
 * Wraps the project's display formatting entries as the Display section, keeping the passed list
 * by reference.
 */
using System.Collections.Generic;

using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

public class ProjectPropertiesDisplayClientDataModel : IProjectPropertiesClientDataModel
{
	public ProjectPropertiesDisplayClientDataModel(
		List<ProjectPropertiesDisplayFormattingElementClientDataModel> formattingElements
	)
	{
		FormattingElements = formattingElements;
	}

	public List<ProjectPropertiesDisplayFormattingElementClientDataModel> FormattingElements { get; set; }

	public ProjectPropertiesSection Section => ProjectPropertiesSection.Display;
}
