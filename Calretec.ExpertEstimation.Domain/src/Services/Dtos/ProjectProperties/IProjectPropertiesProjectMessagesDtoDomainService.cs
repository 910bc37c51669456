/*
 * Builds the project messages properties DTO from the project and message level configurations
 * keyed by string.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.ProjectMessageTypes;
namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties

{
	public interface IProjectPropertiesProjectMessagesDtoDomainService
	{
		ProjectPropertiesProjectMessagesDto ToDto(Project project, Dictionary<string, ProjectMessageLevelConfiguration> allProjectMessageTypes);
	}
}
