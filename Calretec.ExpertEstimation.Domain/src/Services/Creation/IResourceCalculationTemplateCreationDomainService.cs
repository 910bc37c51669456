/*
 * Creates resource calculation templates and pastes them into a project, optionally along with new
 * global defines.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IResourceCalculationTemplateCreationDomainService
    {
        AddResourceCalculationTemplateResponse Create(Guid projectId, string templateName = null);

        /// <summary>
        /// newGlobalDefines defaults to null, so a caller can paste templates without any defines.
        /// </summary>
        PasteTemplatesResponse PasteTemplates(
            Guid projectId,
            IEnumerable<ResourceTemplatePasteRequest> request,
            IEnumerable<GlobalDefinePasteRequestDto> newGlobalDefines = null
        );
    }
}
