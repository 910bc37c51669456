/*
 * Carries the linked projects section as a dictionary from project id to a byte array, stored as
 * passed, with Section fixed to LinkedProjects.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

public class ProjectPropertiesLinkedProjectsClientDataModel : IProjectPropertiesClientDataModel
{
	public ProjectPropertiesLinkedProjectsClientDataModel(
		Dictionary<Guid, byte[]> linkedProjectDetails
	)
	{
		// The parameter linkedProjectDetails becomes ProjectPasswordInformation. The dictionary
		// and its byte arrays are kept as given and not interpreted here.
		ProjectPasswordInformation = linkedProjectDetails;
	}

	public Dictionary<Guid, byte[]> ProjectPasswordInformation { get; set; }

	public ProjectPropertiesSection Section => ProjectPropertiesSection.LinkedProjects;
}
