/*
 * Exposes commands on resource calculation templates by forwarding each request to one of four
 * domain services. The commands are add, remove, reinsert, paste, and updates to name,
 * description, calculation sheet, classification list, calendar and managed defines. Every call is
 * wrapped in ExecuteWork from CommandServiceBase, which is built on the unit-of-work factory and
 * the lock manager. Every call is scoped to the project ID from ICurrentContext. Because each
 * domain call sits in a lambda, both the project ID and the request fields are read only when
 * ExecuteWork runs the delegate. The update service alone carries six of the operations.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public class ResourceCalculationTemplateCommandService : CommandServiceBase, IResourceCalculationTemplateCommandService
    {
        /// <summary>
        /// Supplies the project ID for every command; it is read on each call rather than captured
        /// at construction, so one instance follows whatever project the context reports when the
        /// work runs.
        /// </summary>
        private readonly ICurrentContext _currentContext;
        private readonly IResourceCalculationTemplateCreationDomainService _creationService;
        private readonly IResourceCalculationTemplateDeletionDomainService _deletionService;
        private readonly IResourceCalculationTemplateUpdateDomainService _updateService;
        private readonly IResourceCalculationTemplateReinsertDomainService _reinsertService;

        public ResourceCalculationTemplateCommandService(
            Func<IUnitOfWork> unitOfWorkFactory,
            ILockManager lockManager,
            ICurrentContext currentContext,
            IResourceCalculationTemplateCreationDomainService creationService,
            IResourceCalculationTemplateDeletionDomainService deletionService,
            IResourceCalculationTemplateUpdateDomainService updateService,
            IResourceCalculationTemplateReinsertDomainService reinsertService
        )
            : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            _creationService = creationService;
            _deletionService = deletionService;
            _updateService = updateService;
            _reinsertService = reinsertService;
        }

        public AddResourceCalculationTemplateResponse AddResourceCalculationTemplate(AddResourceCalculationTemplateRequest request)
        {
            // Nothing from the request is used here; the template is created in the current
            // project with null as the second argument.
            return ExecuteWork(() => _creationService.Create(_currentContext.ProjectId, null));
        }

        public RemoveResourceCalculationTemplatesResponse RemoveResourceCalculationTemplates(RemoveResourceCalculationTemplatesRequest request)
        {
            // ToArray materializes the IDs before the deletion service sees them; a null
            // TemplateIdsToRemove throws ArgumentNullException inside the delegate.
            return ExecuteWork(() => _deletionService.DeleteTemplates(_currentContext.ProjectId, request.TemplateIdsToRemove.ToArray()));
        }

        public ReinsertResourceCalculationTemplatesResponse ReinsertResourceCalculationTemplates(
            ReinsertResourceCalculationTemplatesRequest request)
        {
            // The reinsert models go through without being copied into an array, unlike the
            // removal, name and description lists.
            return ExecuteWork(() =>
                _reinsertService.FromReinsertModels(_currentContext.ProjectId, request.CalculationTemplatesToReinsert));
        }

        public UpdateTemplateNameResponse UpdateTemplateName(UpdateTemplateNameRequest request)
        {
            // Several name changes can arrive in one request and are handed over together as an
            // array.
            return ExecuteWork(() => _updateService.UpdateName(_currentContext.ProjectId, request.NameUpdateRequests.ToArray()));
        }

        public UpdateTemplateDescriptionResponse UpdateTemplateDescription(UpdateTemplateDescriptionRequest request)
        {
            return ExecuteWork(() => _updateService.UpdateDescription(_currentContext.ProjectId, request.DescriptionUpdateRequests.ToArray()));
        }

        public UpdateCalculationSheetResponse UpdateCalculationSheet(UpdateCalculationSheetRequest request)
        {
            return ExecuteWork(() => _updateService.UpdateCalculationSheet(_currentContext.ProjectId, request.CalculationSheetId, request.UpdatedCalculationSheet));
        }

        public SavePenaltyRateClassificationsResponse SavePenaltyRateClassifications(SavePenaltyRateClassificationsRequest request)
        {
            return ExecuteWork(() => _updateService.UpdateClassificationList(_currentContext.ProjectId, request.UpdatedClassificationList));
        }

        public UpdateTemplateCalendarResponse UpdateTemplateCalendar(UpdateTemplateCalendarRequest request)
        {
            return ExecuteWork(() => _updateService.UpdateTemplateCalendar(_currentContext.ProjectId, request.TemplateId, request.UpdatedTemplateCalendar));
        }

        public PasteTemplatesResponse PasteTemplates(PasteTemplatesRequest request)
        {
            // The paste requests and the new global defines reach the creation service in one
            // call, so both are handled within a single ExecuteWork.
            return ExecuteWork(() => _creationService.PasteTemplates(_currentContext.ProjectId, request.PasteRequests, request.NewGlobalDefines));
        }

        public UpdateManagedDefinesResponse UpdateManagedDefines(UpdateManagedDefinesRequest request)
        {
            return ExecuteWork(() => _updateService.UpdateManagedDefines(_currentContext.ProjectId, request.TemplateId, request.UpdatedManagedDefines));
        }
    }
}
