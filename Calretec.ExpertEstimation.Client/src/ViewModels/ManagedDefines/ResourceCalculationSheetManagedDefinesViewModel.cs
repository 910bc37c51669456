/*
 * Reads and writes the managed defines of one resource calculation template's calculation sheet
 * for the managed defines screen. Every call is keyed by the template id given at construction.
 * The load hook fetches the template's calculation sheet through the query service and takes its
 * managed defines. The save hook sends the edited list back through the command service. The same
 * id is also the record the edit lock is taken on.
 */
using System;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates.Query;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines
{
    /// <summary>
    /// The managed defines of the calculation sheet of a resource calculation template.
    /// </summary>
    [ViewId(ViewIdReference.ResourceCalculationSheetManagedDefinesViewModelViewId)]
    [UseView(typeof(DirectScheduleItemManagedDefinesViewModel))]
    public class ResourceCalculationSheetManagedDefinesViewModel : ManagedDefinesViewModelBase
    {
        private readonly IResourceCalculationTemplatesQueryService _templatesQueryService;
        private readonly IResourceCalculationTemplateCommandService _templateCommandService;
        /// <summary>
        /// The template whose sheet is shown; it keys the lock, the query and the update alike.
        /// </summary>
        private readonly Guid _templateId;

        public ResourceCalculationSheetManagedDefinesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ILockManager lockManager, ManagedDefineViewModel.Factory managedDefineFactory,
            IResourceCalculationTemplatesQueryService templatesQueryService, IResourceCalculationTemplateCommandService templateCommandService,
            Guid templateId)
            : base(clientEventBroker, securityProvider, lockManager, managedDefineFactory)
        {
            _templatesQueryService = templatesQueryService;
            _templateCommandService = templateCommandService;
            _templateId = templateId;
            DisplayName = "Managed Defines";
        }

        protected override Guid EditLockRecordId => _templateId;

        /// <summary>
        /// Returns null, not an empty list, when the response carries no calculation sheet.
        /// </summary>
        protected override ManagedDefineListDto LoadManagedDefines()
        {
            return _templatesQueryService.GetCalculationSheet(new GetCalculationSheetRequest { TemplateId = _templateId })
                .ResourceCalculationSheet?.ManagedDefines;
        }

        /// <summary>
        /// Sends the whole edited list as the template's updated managed defines and returns the
        /// service's save response unchanged.
        /// </summary>
        protected override ISaveResponse SaveManagedDefines(ManagedDefineListDto managedDefines)
        {
            return _templateCommandService.UpdateManagedDefines(new UpdateManagedDefinesRequest
            {
                TemplateId = _templateId,
                UpdatedManagedDefines = managedDefines
            });
        }
    }
}
