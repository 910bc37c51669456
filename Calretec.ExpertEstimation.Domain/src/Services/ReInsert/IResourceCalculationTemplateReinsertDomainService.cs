/*
 * Declares the resource calculation template reinsert mapping: one template converts to a model,
 * and any number of models for a project convert back, returning a
 * ReinsertResourceCalculationTemplatesResponse.
 */
namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    using ExpertEstimation.Interfaces;
    using WebServices.ResourceCalculationTemplate;
    using System;
    using System.Collections.Generic;
    using ExpertEstimation.ReInsert;

    public interface IResourceCalculationTemplateReinsertDomainService
    {
        ResourceCalculationTemplateReinsertModel ToReinsertModel(IResourceCalculationTemplate resourceCalculationTemplate);

        ReinsertResourceCalculationTemplatesResponse FromReinsertModels(Guid projectId, IEnumerable<ResourceCalculationTemplateReinsertModel> models);
    }
}
