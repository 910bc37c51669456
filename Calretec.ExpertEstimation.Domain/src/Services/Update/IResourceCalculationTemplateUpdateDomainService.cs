/*
 * Declares the update operations on resource calculation templates. Most members take the project
 * id and a template id or an array of requests, and each returns its own response type.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IResourceCalculationTemplateUpdateDomainService
    {
        UpdateTemplateNameResponse UpdateName(Guid projectId, UpdateTemplateNameRequestDto[] updateRequests);
        UpdateTemplateDescriptionResponse UpdateDescription(Guid projectId, UpdateTemplateDescriptionRequestDto[] updateRequests);
        /// <summary>
        /// The calculation sheet is addressed by its own id rather than by a template id.
        /// </summary>
        UpdateCalculationSheetResponse UpdateCalculationSheet(Guid projectId, Guid calculationSheetId, UpdateCalculationSheetDto calculationSheet);
        SavePenaltyRateClassificationsResponse UpdateClassificationList(Guid projectId, PenaltyRateClassificationMetadataListDto classificationList);
        /// <summary>
        /// The calendar and the managed defines are changed per template, given by templateId.
        /// </summary>
        UpdateTemplateCalendarResponse UpdateTemplateCalendar(Guid projectId, Guid templateId, UpdateTemplateCalendarRequestDto updatedTemplateCalendarRequest);
        UpdateManagedDefinesResponse UpdateManagedDefines(Guid projectId, Guid templateId, ManagedDefineListDto data);
    }
}
