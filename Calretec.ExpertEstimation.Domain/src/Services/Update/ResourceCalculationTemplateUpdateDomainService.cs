/*
 * Applies edits from request DTOs to the resource calculation templates of one project. Every
 * method first loads that project's templates for writing, through the repository and the unit of
 * work held by the base class. Name and description edits run request by request and return a list
 * in request form that holds each template's previous value. The calculation sheet and the
 * calendar are replaced from the incoming lines. The classification list is reconciled by Id. The
 * classification and managed-define edits raise domain facts after the change.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Facts.ManagedDefines;
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates.PenaltyRateClassifications;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class ResourceCalculationTemplateUpdateDomainService : DomainServiceThatWritesAggregates, IResourceCalculationTemplateUpdateDomainService
    {
        private readonly IResourceCalculationTemplatesRepository _resourceCalculationTemplatesRepository;

        public ResourceCalculationTemplateUpdateDomainService(IUnitOfWork unitOfWork, IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository) : base(unitOfWork)
        {
            _resourceCalculationTemplatesRepository = resourceCalculationTemplatesRepository;
        }

        /// <summary>
        /// Requests are applied in order to the same loaded items, so each uniqueness check sees
        /// names already changed earlier in the batch. Example: A is "X" and B is "Y"; the batch [A
        /// to "Y", B to "X"] throws on its first request because B still holds "Y". When a later
        /// request throws, the earlier ones have already been applied to the loaded templates.
        /// </summary>
        public UpdateTemplateNameResponse UpdateName(Guid projectId, UpdateTemplateNameRequestDto[] updateRequests)
        {
            var undoRequests = new System.Collections.Generic.List<UpdateTemplateNameRequestDto>();
            var calculationSheets = _resourceCalculationTemplatesRepository.GetForWrite(projectId, UnitOfWork);
            foreach (var request in updateRequests)
            {
                // This runs before the template lookup, so a missing id with a clashing name
                // reports the uniqueness error. Renaming a template to its own current name
                // passes, because its own Id is excluded.
                if (calculationSheets.Items.Any(i => i.Name == request.Name && i.Id != request.ResourceCalculationTemplateId))
                    throw new ExpertEstimationException("The template name must be unique");

                var templateToUpdate = calculationSheets.Items
                    .FirstOrDefault(t => t.Id == request.ResourceCalculationTemplateId);

                if (templateToUpdate == null)
                    throw new ExpertEstimationException("The template being updated no longer exists.");

                // Captured before SetName, so the entry holds the old name.
                undoRequests.Add(new UpdateTemplateNameRequestDto
                {
                    ResourceCalculationTemplateId = templateToUpdate.Id,
                    Name = templateToUpdate.Name
                });
                templateToUpdate.SetName(projectId, request.Name);
            }

            return new UpdateTemplateNameResponse { UndoRequests = undoRequests };
        }

        /// <summary>
        /// Follows the same pattern as UpdateName but has no uniqueness check, so several templates
        /// may share a description.
        /// </summary>
        public UpdateTemplateDescriptionResponse UpdateDescription(Guid projectId, UpdateTemplateDescriptionRequestDto[] updateRequests)
        {
            var undoRequests = new System.Collections.Generic.List<UpdateTemplateDescriptionRequestDto>();
            var calculationSheets = _resourceCalculationTemplatesRepository.GetForWrite(projectId, UnitOfWork);
            foreach (var request in updateRequests)
            {
                var templateToUpdate = calculationSheets.Items
                    .FirstOrDefault(t => t.Id == request.ResourceCalculationTemplateId);

                if (templateToUpdate == null)
                    throw new ExpertEstimationException("The template being updated no longer exists.");

                undoRequests.Add(new UpdateTemplateDescriptionRequestDto
                {
                    ResourceCalculationTemplateId = templateToUpdate.Id,
                    Description = templateToUpdate.Description
                });
                templateToUpdate.SetDescription(projectId, request.Description);
            }

            return new UpdateTemplateDescriptionResponse { UndoRequests = undoRequests };
        }

        public UpdateCalculationSheetResponse UpdateCalculationSheet(Guid projectId, Guid calculationSheetId, UpdateCalculationSheetDto calculationSheet)
        {
            // Single throws InvalidOperationException when no template, or more than one, has this
            // id, rather than the ExpertEstimationException used by the name and description
            // edits.
            var currentCalculationSheet = _resourceCalculationTemplatesRepository.GetForWrite(projectId, UnitOfWork)
                .Items
                .Single(i => i.Id == calculationSheetId);
            currentCalculationSheet.ResetCalculationSheet(projectId, calculationSheet.Lines);

            return new UpdateCalculationSheetResponse();
        }

        /// <summary>
        /// Makes the template's classifications match the incoming list by Id: unknown ids are
        /// added, ids absent from the list are removed, and matching ids are overwritten field by
        /// field.
        /// </summary>
        public SavePenaltyRateClassificationsResponse UpdateClassificationList(Guid projectId,
            PenaltyRateClassificationMetadataListDto classificationList)
        {
            var response = new SavePenaltyRateClassificationsResponse();
            var template = _resourceCalculationTemplatesRepository.GetForWrite(projectId, UnitOfWork).Items.Single(m => m.Id == classificationList.CalculationSheetId);
            var existingClassifications = template.PenaltyRateClassificationList.Items;
            // ToDictionary throws on duplicate incoming ids, before anything on the template
            // changes.
            var incomingClassificationsLookup = classificationList.PenaltyRateClassifications.ToDictionary(a => a.Id);

            // Example: existing ids {1, 2} and incoming ids {2, 3} give add {3}, remove {1} and
            // update {2}.
            var classificationsToAdd = classificationList.PenaltyRateClassifications.Where(a => existingClassifications.None(ea => ea.Id == a.Id)).ToArray();
            // All three sets are copied to arrays here, before Add and Remove change the list that
            // these queries read.
            var classificationsToRemove = existingClassifications.Where(ea => !incomingClassificationsLookup.ContainsKey(ea.Id)).ToArray();
            var classificationsToUpdate = existingClassifications.Where(ea => incomingClassificationsLookup.ContainsKey(ea.Id)).ToArray();

            // Added entries are the incoming DTOs themselves, while updated entries only copy
            // name, description and factor.
            template.AddClassifications(projectId, classificationsToAdd);
            template.RemoveClassifications(projectId, classificationsToRemove);
            foreach (var classificationToUpdate in classificationsToUpdate)
            {
                var incomingClassification = incomingClassificationsLookup[classificationToUpdate.Id];
                classificationToUpdate.SetName(projectId, incomingClassification.Name);
                classificationToUpdate.SetDescription(projectId, incomingClassification.Description);
                classificationToUpdate.SetFactor(projectId, incomingClassification.Factor);
            }

            // The fact carries the whole list as it stands after the adds, removes and updates.
            DomainFacts.Raise(new PenaltyRateClassificationsUpdated(projectId, template.Id, template.PenaltyRateClassificationList
                .Items
                .ToArray()));
            
            return response;
        }

        public UpdateTemplateCalendarResponse UpdateTemplateCalendar(Guid projectId, Guid templateId, UpdateTemplateCalendarRequestDto updatedTemplateCalendarRequest)
        {
            // Single throws when the id is missing or repeated; the calendar is then replaced from
            // the request's lines.
            var currentTemplateCalendar = _resourceCalculationTemplatesRepository.GetForWrite(projectId, UnitOfWork).Items.Single(i => i.Id == templateId);
            currentTemplateCalendar.ResetTemplateCalendar(projectId, updatedTemplateCalendarRequest.Lines);

            return new UpdateTemplateCalendarResponse();
        }

        public UpdateManagedDefinesResponse UpdateManagedDefines(Guid projectId, Guid templateId,
            Calretec.ExpertEstimation.Dtos.CostEstimates.ManagedDefineListDto data)
        {
            var response = new UpdateManagedDefinesResponse();
            // Unlike the other methods, a missing template is reported through
            // ReasonsWhySaveWasRejected instead of an exception, and no facts are raised.
            var template = _resourceCalculationTemplatesRepository.GetForWrite(projectId, UnitOfWork).Items.FirstOrDefault(ct => ct.Id == templateId);
            if (template == null)
            {
                response.ReasonsWhySaveWasRejected = new System.Collections.Generic.List<string>
                {
                    $"Template with Id of {templateId} was not found"
                };
                return response;
            }

            template.CalculationSheet.UpdateManagedDefines(data);

            // Both facts are raised only after the update; the second carries the template's
            // managed defines as they are after it.
            DomainFacts.Raise(new ManagedDefinesUpdated(projectId, true, ScheduledCalculationType.ResourceTemplates));
            DomainFacts.Raise(new ResourceCalculationSheetManagedDefinesChanged(projectId, templateId,
                template.CalculationSheet.ManagedDefines));
            return response;
        }
    }
}
