/*
 * Sends cash-flow scenario and activity commands from web service requests to three domain
 * services: creation, update and deletion. Every public method works the same way. It wraps a
 * single domain call in a lambda and hands that lambda to the base class's ExecuteWork, whose
 * result it returns as the response. The lambda reads the project id from the current context and
 * unpacks the needed request fields. The unit-of-work factory and the lock manager go only to the
 * base class, and this class keeps the context and domain services in readonly fields.
 */
using System;

using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Cashflow;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public class CashFlowCommandService : CommandServiceBase, ICashFlowCommandService
    {
        /// <summary>
        /// The project id is read inside each lambda, not in the constructor, so a command uses
        /// whatever ProjectId the context holds at the moment ExecuteWork invokes the lambda.
        /// </summary>
        private readonly ICurrentContext _currentContext;

        /// <summary>
        /// Serves CreateScenario, ImportScenario, ReInsertScenarios and DuplicateScenario.
        /// </summary>
        private readonly ICashFlowCreationDomainService _cashFlowCreationDomainService;

        /// <summary>
        /// Serves the scenario name, description, options and active-scenario commands, plus every
        /// activity date, predecessor, quantity and field update.
        /// </summary>
        private readonly ICashFlowUpdateDomainService _cashFlowUpdateDomainService;

        /// <summary>
        /// Used only by DeleteScenarios.
        /// </summary>
        private readonly ICashFlowDeletionDomainService _cashFlowDeletionDomainService;

        /// <summary>
        /// No null checks are made here, so a missing dependency surfaces only when a command first
        /// uses it.
        /// </summary>
        public CashFlowCommandService(Func<IUnitOfWork> unitOfWorkFactory,
                                   ILockManager lockManager,
                                   ICurrentContext currentContext,
                                   ICashFlowCreationDomainService cashFlowCreationDomainService,
                                   ICashFlowUpdateDomainService cashFlowUpdateDomainService,
                                   ICashFlowDeletionDomainService cashFlowDeletionDomainService)
            : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;

            _cashFlowCreationDomainService = cashFlowCreationDomainService;
            _cashFlowUpdateDomainService = cashFlowUpdateDomainService;
            _cashFlowDeletionDomainService = cashFlowDeletionDomainService;
        }

        /// <summary>
        /// The whole request object goes to the domain service, as in ImportScenario and
        /// SetActiveScenario, so that service decides which request fields matter.
        /// </summary>
        public CreateScenarioResponse CreateScenario(CreateScenarioRequest request)
            => ExecuteWork(() => _cashFlowCreationDomainService.CreateScenario(
                _currentContext.ProjectId,
                request));

        public ImportScenarioResponse ImportScenario(ImportScenarioRequest request)
            => ExecuteWork(() => _cashFlowCreationDomainService.ImportScenario(
                 _currentContext.ProjectId,
                 request));

        /// <summary>
        /// Request properties are dereferenced inside the lambda, so a null request throws a
        /// NullReferenceException only once ExecuteWork runs the lambda, not on entry to this
        /// method.
        /// </summary>
        public DeleteScenariosResponse DeleteScenarios(DeleteScenariosRequest request)
            => ExecuteWork(() => _cashFlowDeletionDomainService.DeleteScenarios(
                 _currentContext.ProjectId,
                 request.ScenarioIds));

        /// <summary>
        /// Only the list of scenarios to reinsert is forwarded; the rest of the request is not
        /// read.
        /// </summary>
        public ReinsertScenariosResponse ReInsertScenarios(ReInsertScenariosRequest request)
            => ExecuteWork(() => _cashFlowCreationDomainService.ReInsertScenarios(
                 _currentContext.ProjectId,
                 request.ScenariosToReinsert));

        /// <summary>
        /// Renames one scenario identified by a single id, while the description update below takes
        /// a collection of DTOs.
        /// </summary>
        public UpdateScenarioNameResponse UpdateScenarioName(UpdateScenarioNameRequest request)
            => ExecuteWork(() => _cashFlowUpdateDomainService.UpdateScenarioName(
                 _currentContext.ProjectId,
                 request.ScenarioId,
                 request.Name));

        public UpdateScenarioDescriptionResponse UpdateScenarioDescription(UpdateScenarioDescriptionRequest request)
            => ExecuteWork(() => _cashFlowUpdateDomainService.UpdateScenarioDescription(
                 _currentContext.ProjectId,
                 request.UpdateDescriptionRequestDtos));

        /// <summary>
        /// Options are addressed by the request's CashFlowId together with one options DTO, not by
        /// a scenario id.
        /// </summary>
        public UpdateScenarioOptionsResponse UpdateScenarioOptions(UpdateScenarioOptionsRequest request)
            => ExecuteWork(() => _cashFlowUpdateDomainService.UpdateScenarioOptions(
                 _currentContext.ProjectId,
                 request.CashFlowId,
                 request.CashFlowScenarioOptionsDto));

        /// <summary>
        /// This method and the two below each forward their own DTO collection to the matching
        /// domain method: both dates, start date only and finish date only.
        /// </summary>
        public UpdateStartAndFinishDatesResponse UpdateActivityStartAndFinishDates(UpdateActivityStartAndFinishDatesRequest request)
            => ExecuteWork(() => _cashFlowUpdateDomainService.UpdateActivityStartAndFinishDates(
                 _currentContext.ProjectId,
                 request.UpdateActivityStartAndFinishDateRequestDtos));

        public UpdateActivityStartDateResponse UpdateActivityStartDate(UpdateActivityStartDateRequest request)
            => ExecuteWork(() => _cashFlowUpdateDomainService.UpdateActivityStartDate(
                 _currentContext.ProjectId,
                 request.UpdateStartDateRequestDtos));

        public UpdateActivityFinishDateResponse UpdateActivityFinishDate(UpdateActivityFinishDateRequest request)
            => ExecuteWork(() => _cashFlowUpdateDomainService.UpdateActivityFinishDate(
                 _currentContext.ProjectId,
                 request.UpdateFinishDateRequestDtos));

        /// <summary>
        /// Predecessor changes are forwarded as a collection, so one request can carry edits for
        /// several activities.
        /// </summary>
        public UpdateActivityPredecessorsResponse UpdateActivityPredecessors(UpdateActivityPredecessorsRequest request)
            => ExecuteWork(() => _cashFlowUpdateDomainService.UpdateActivityPredecessors(
                 _currentContext.ProjectId,
                 request.UpdatePredecessorsRequestDtos));

        /// <summary>
        /// Quantity and Quantities both pass a DTO collection, but to separate domain methods, so
        /// the difference between them is decided in the domain service.
        /// </summary>
        public UpdateActivityQuantityResponse UpdateActivityQuantity(UpdateActivityQuantityRequest request)
            => ExecuteWork(() => _cashFlowUpdateDomainService.UpdateActivityQuantity(
                 _currentContext.ProjectId,
                 request.UpdateQuantityRequestDtos));

        public UpdateActivityQuantitiesResponse UpdateActivityQuantities(UpdateActivityQuantitiesRequest request)
            => ExecuteWork(() => _cashFlowUpdateDomainService.UpdateActivityQuantities(
                 _currentContext.ProjectId,
                 request.UpdateQuantitiesRequestDtos));

        /// <summary>
        /// Forwards the field-level update DTOs as one batch.
        /// </summary>
        public UpdateActivitiesResponse UpdateActivities(UpdateActivitiesRequest request)
            => ExecuteWork(() => _cashFlowUpdateDomainService.UpdateActivities(
                 _currentContext.ProjectId,
                 request.UpdateActivityFieldsRequestDtos));

        public SetActiveScenarioResponse SetActiveScenario(SetActiveScenarioRequest request)
            => ExecuteWork(() => _cashFlowUpdateDomainService.SetActiveScenario(
                _currentContext.ProjectId,
                request));

        /// <summary>
        /// Only the id of the source scenario is passed; the domain service produces the copy.
        /// </summary>
        public DuplicateScenarioResponse DuplicateScenario(DuplicateScenarioRequest request)
            => ExecuteWork(() => _cashFlowCreationDomainService.DuplicateScenario(
                _currentContext.ProjectId,
                request.ScenarioIdToDuplicate));
    }
}
