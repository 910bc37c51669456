/*
 * Declares deletion of resource calculation templates from a project by an array of template ids.
 */
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface IResourceCalculationTemplateDeletionDomainService
{
    RemoveResourceCalculationTemplatesResponse DeleteTemplates(Guid projectId, Guid[] templateIds);
}
