/*
 * Exposes subcontractor-comparison commands as a service. Each public method takes a request
 * contract, unpacks its fields and forwards them, together with the current project id, to the
 * creation, update, deletion or cloning domain service. Every forwarding call is wrapped in a
 * lambda and handed to the inherited ExecuteWork, whose base class was given the unit-of-work
 * factory and lock manager. Most methods return the domain service's result unchanged as the
 * response. AddComparisonWithItems is the only method that chains two domain calls, because the
 * second call needs the id produced by the first. No per-request state is kept in the instance
 * beyond the injected readonly services.
 */
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using System;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public sealed partial class SubcontractorComparisonCommandService : CommandServiceBase, ISubcontractorComparisonCommandService
    {
        /// <summary>
        /// Domain services that do the actual work. This class only routes requests to them and
        /// reads nothing from their results, except the new comparison's id in
        /// AddComparisonWithItems.
        /// </summary>
        private readonly ICurrentContext                                   _currentContext;
        private readonly ISubcontractorComparisonCreationDomainService     _creationDomainService;
        private readonly ISubcontractorComparisonUpdateDomainService       _updateDomainService;
        private readonly ISubcontractorComparisonDeletionDomainService     _deletionDomainService;

        /// <summary>
        /// The unit-of-work factory and lock manager go straight to CommandServiceBase. The
        /// remaining dependencies are kept for the command methods, and the cloning service is used
        /// only by CloneSubcontractor.
        /// </summary>
        public SubcontractorComparisonCommandService(
            Func<Domain.Interfaces.IUnitOfWork>                   unitOfWorkFactory,
            ILockManager                                          lockManager,
            ICurrentContext                                       currentContext,
            ISubcontractorComparisonCreationDomainService         creationDomainService,
            ISubcontractorComparisonUpdateDomainService           updateDomainService,
            ISubcontractorComparisonDeletionDomainService         deletionDomainService,
            ISubcontractorCloningService                          cloningService)
            : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            _creationDomainService = creationDomainService;
            _updateDomainService = updateDomainService;
            _deletionDomainService = deletionDomainService;
            _cloningService = cloningService;
        }


        /// <summary>
        /// Creates one comparison in the current project from request.NewComparison and passes the
        /// domain response back unchanged.
        /// </summary>
        public AddComparisonResponse AddComparison(AddComparisonRequest request)
        {
            // ProjectId is read inside the lambda, so it is taken when the delegate is invoked
            // rather than when this method is entered. The same holds for every method below.
            return ExecuteWork(
                () => _creationDomainService.AddComparison(
                    _currentContext.ProjectId,
                    request.NewComparison));
        }

        /// <summary>
        /// Creates a comparison and fills it with items inside a single delegate, so both domain
        /// calls run under one ExecuteWork call.
        /// </summary>
        public AddComparisonWithItemsResponse AddComparisonWithItems(AddComparisonWithItemsRequest request)
        {
            return ExecuteWork(
                () =>
                {
                    // The item update below needs the Id of the comparison created here, so this
                    // call must come first.
                    var response = _creationDomainService.AddComparison(
                        _currentContext.ProjectId,
                        request.NewComparison);

                    // The update's own return value is discarded, and
                    // CopySelfPerformedCostEstimates is forwarded as given. If this call throws,
                    // this method does not remove the comparison created above.
                    _updateDomainService.UpdateComparisonItems(
                        _currentContext.ProjectId,
                        response.NewComparison.Id,
                        request.NewItems,
                        request.CopySelfPerformedCostEstimates);

                    // The response carries only the comparison returned by the creation step;
                    // nothing from the item update is included.
                    return new AddComparisonWithItemsResponse { NewComparison = response.NewComparison };
                });
        }

        /// <summary>
        /// Deletion goes through its own domain service, which receives the listed comparisons and
        /// the current project id.
        /// </summary>
        public RemoveComparisonsResponse RemoveComparisons(RemoveComparisonsRequest request)
        {
            return ExecuteWork(
                () => _deletionDomainService.RemoveComparisons(
                    _currentContext.ProjectId,
                    request.ComparisonsToRemove));
        }
    
        /// <summary>
        /// Routed to the creation service, like AddComparison, and passes the request's
        /// ReInsertModels through unchanged.
        /// </summary>
        public ReInsertComparisonsResponse ReinsertComparisons(ReInsertComparisonsRequest request)
        {
            return ExecuteWork(
                () => _creationDomainService.ReinsertComparisons(
                    _currentContext.ProjectId,
                    request.ReInsertModels));
        }

        /// <summary>
        /// Names and descriptions are changed by separate commands, and each passes its Requests
        /// batch to the update service as a whole.
        /// </summary>
        public UpdateComparisonNamesResponse UpdateComparisonNames(UpdateComparisonNamesRequest request)
        {
            return ExecuteWork(
                () => _updateDomainService.UpdateComparisonNames(
                    _currentContext.ProjectId,
                    request.Requests));
        }

        public UpdateComparisonDescriptionsResponse UpdateComparisonDescriptions(UpdateComparisonDescriptionsRequest request)
        {
            return ExecuteWork(
                () => _updateDomainService.UpdateComparisonDescriptions(
                    _currentContext.ProjectId,
                    request.Requests));
        }

        /// <summary>
        /// Adds schedule items, identified only by ScheduleItemIds, to the comparison chosen by
        /// SubcontractorComparisonId.
        /// </summary>
        public AddComparisonItemsResponse AddComparisonItems(AddComparisonItemsRequest request)
        {
            return ExecuteWork(
                () => _updateDomainService.AddComparisonItems(
                    _currentContext.ProjectId,
                    request.SubcontractorComparisonId,
                    request.ScheduleItemIds));
        }

        /// <summary>
        /// Removal takes only item ids, whereas ReinsertComparisonItems below passes full item
        /// objects.
        /// </summary>
        public RemoveComparisonItemsResponse RemoveComparisonItems(RemoveComparisonItemsRequest request)
        {
            return ExecuteWork(
                () => _updateDomainService.RemoveComparisonItems(
                    _currentContext.ProjectId,
                    request.SubcontractorComparisonId,
                    request.SubcontractorComparisonItemIds));
        }

        public ReinsertComparisonItemsResponse ReinsertComparisonItems(ReinsertComparisonItemsRequest request)
        {
            return ExecuteWork(
                () => _updateDomainService.ReinsertComparisonItems(
                    _currentContext.ProjectId,
                    request.SubcontractorComparisonId,
                    request.SubcontractorComparisonItems));
        }

        /// <summary>
        /// This is the same update call that AddComparisonWithItems makes, here aimed at an
        /// existing comparison chosen by SubcontractorComparisonId.
        /// </summary>
        public UpdateComparisonItemsResponse UpdateComparisonItems(UpdateComparisonItemsRequest request)
        {
            return ExecuteWork(
                () => _updateDomainService.UpdateComparisonItems(
                    _currentContext.ProjectId,
                    request.SubcontractorComparisonId,
                    request.ComparisonItems,
                    request.CopySelfPerformedCostEstimates));
        }

        /// <summary>
        /// Comparison-level fields and subcontractor-level fields are updated by two separate
        /// methods, and each forwards its own Requests batch.
        /// </summary>
        public UpdateSubcontractorComparisonFieldsResponse UpdateSubcontractorComparisonFields(UpdateSubcontractorComparisonFieldsRequest request)
        {
            return ExecuteWork(
                () => _updateDomainService.UpdateComparisonFields(
                    _currentContext.ProjectId,
                    request.Requests));
        }

        public UpdateSubcontractorFieldsResponse UpdateSubcontractorFields(UpdateSubcontractorFieldsRequest request)
        {
            return ExecuteWork(
                () => _updateDomainService.UpdateSubcontractorFields(
                    _currentContext.ProjectId,
                    request.Requests));
        }

        /// <summary>
        /// CopySelfPerformedSubcontractor is passed through to the creation service, which decides
        /// what gets copied.
        /// </summary>
        public AddSubcontractorResponse AddSubcontractor(AddSubcontractorRequest request)
        {
            return ExecuteWork(
                () => _creationDomainService.AddSubcontractor(
                    _currentContext.ProjectId,
                    request.SubcontractorComparisonId,
                    request.NewSubcontractor,
                    request.CopySelfPerformedSubcontractor));
        }

        /// <summary>
        /// Clone Subcontractor.
        /// </summary>
        /// <param name="request">The request.</param>
        public CloneSubcontractorResponse CloneSubcontractor(CloneSubcontractorRequest request)
        {
            // Unlike the other methods, this one goes to the cloning service. DirectClone is
            // passed through unchanged along with the comparison id and the id of the
            // subcontractor to clone.
            return ExecuteWork(
                () => _cloningService.CloneSubcontractor(
                _currentContext.ProjectId,
                request.SubcontractorComparisonId,
                request.SubcontractorToCloneId,
                request.DirectClone));
        }
        /// <summary>
        /// Removes the listed subcontractors from one comparison. ReinsertSubcontractors below
        /// takes the subcontractors to restore for the same comparison id.
        /// </summary>
        public RemoveSubcontractorsResponse RemoveSubcontractors(RemoveSubcontractorsRequest request)
        {
            return ExecuteWork(
                () => _deletionDomainService.RemoveSubcontractors(
                    _currentContext.ProjectId,
                    request.SubcontractorComparisonId,
                    request.SubcontractorsToRemove));
        }

        /// <summary>
        /// Returns whatever ReinsertSubcontractors object the creation service produces for this
        /// call.
        /// </summary>
        public ReinsertSubcontractors ReinsertSubcontractors(ReinsertSubcontractorsRequest request)
        {
            return ExecuteWork(
                () => _creationDomainService.ReinsertSubcontractors(
                    _currentContext.ProjectId,
                    request.SubcontractorComparisonId,
                    request.SubcontractorsToReinsert));
        }

        /// <summary>
        /// Cost estimates are updated at two levels: here for a whole subcontractor, and in
        /// UpdateSubcontractorItemCostEstimate for a single item addressed by comparison,
        /// subcontractor and item id.
        /// </summary>
        public UpdateSubcontractorCostEstimateResponse UpdateSubcontractorCostEstimate(UpdateSubcontractorCostEstimateRequest request)
        {
            return ExecuteWork(
                () => _updateDomainService.UpdateSubcontractorCostEstimate(
                    _currentContext.ProjectId,
                    request.SubcontractorComparisonId,
                    request.SubcontractorId,
                    request.UpdatedCostEstimate));
        }

        /// <summary>
        /// Selection and confirmation are separate commands. This one picks a subcontractor within
        /// the comparison, while ConfirmComparison takes only the comparison id.
        /// </summary>
        public SelectSubcontractorResponse SelectSubcontractor(SelectSubcontractorRequest request)
        {
            return ExecuteWork(
                () => _updateDomainService.SelectSubcontractor(
                    _currentContext.ProjectId,
                    request.SubcontractorComparisonId,
                    request.SubcontractorId));
        }

        public ConfirmComparisonResponse ConfirmComparison(ConfirmComparisonRequest request)
        {
            return ExecuteWork(
                () => _updateDomainService.ConfirmComparison(
                    _currentContext.ProjectId,
                    request.SubcontractorComparisonId));
        }

        /// <summary>
        /// This is the only method that hands the whole request to the domain service instead of
        /// unpacking its fields.
        /// </summary>
        public UpdateSubcontractorItemResponse UpdateSubcontractorItems(UpdateSubcontractorItemsRequest request)
        {
            return ExecuteWork(
                () => _updateDomainService.UpdateSubcontractorItems(
                    _currentContext.ProjectId,
                    request));
        }

        public UpdateSubcontractorItemCostEstimateResponse UpdateSubcontractorItemCostEstimate(UpdateSubcontractorItemCostEstimateRequest request)
        {
            return ExecuteWork(
                () => _updateDomainService.UpdateSubcontractorItemCostEstimate(
                    _currentContext.ProjectId,
                    request.SubcontractorComparisonId,
                    request.SubcontractorId,
                    request.SubcontractorItemId,
                    request.UpdatedCostEstimate));
        }

        /// <summary>
        /// Managed defines follow the same two-level split as cost estimates: here per item, and
        /// per subcontractor in the next method.
        /// </summary>
        public UpdateSubcontractorItemCostEstimateManagedDefinesResponse UpdateSubcontractorItemCostEstimateManagedDefines(UpdateSubcontractorItemCostEstimateManagedDefinesRequest request)
        {
            return ExecuteWork(
                () => _updateDomainService.UpdateSubcontractorItemCostEstimateManagedDefines(
                    _currentContext.ProjectId,
                    request.SubcontractorComparisonId,
                    request.SubcontractorId,
                    request.SubcontractorItemId,
                    request.ManagedDefines));
        }

        public UpdateSubcontractorCostEstimateManagedDefinesResponse UpdateSubcontractorCostEstimateManagedDefines(UpdateSubcontractorCostEstimateManagedDefinesRequest request)
        {
            return ExecuteWork(
                () => _updateDomainService.UpdateSubcontractorCostEstimateManagedDefines(
                    _currentContext.ProjectId,
                    request.SubcontractorComparisonId,
                    request.SubcontractorId,
                    request.ManagedDefines));
        }
    }
}
