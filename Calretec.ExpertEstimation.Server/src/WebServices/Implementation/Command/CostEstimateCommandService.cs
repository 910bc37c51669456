/*
 * Turns cost-estimate update requests and define-saving requests into calls on five injected
 * update domain services. Each command reads the project id from the injected current context and
 * passes it, with the identifiers and payload taken from the request, to one domain service
 * method. That call is wrapped in a lambda and handed to the base class's ExecuteWork, which is
 * built from the unit-of-work factory and lock manager. Two commands pick the domain service from
 * an enum on the request, and they handle unsupported values differently. The class keeps no state
 * beyond its injected dependencies, so the commands can be called in any order.
 */
using System.Diagnostics.CodeAnalysis;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.CostEstimate;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    /// <summary>
    /// Every command takes its project from _currentContext at call time; no request type used here
    /// carries a project id.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class CostEstimateCommandService : CommandServiceBase, ICostEstimateCommandService
    {
        private readonly ICurrentContext _currentContext;
        private readonly IResourceUpdateDomainService _resourceUpdateDomainService;
        private readonly IMatrixCostEstimateTemplateUpdateDomainService _matrixCostEstimateTemplateUpdateDomainService;
        private readonly IDirectCostScheduleItemUpdateDomainService _directCostScheduleItemUpdateDomainService;
        private readonly IOverheadCostScheduleItemUpdateDomainService _overheadCostScheduleItemUpdateDomainService;
        private readonly IQuotationComparisonUpdateDomainService _quotationComparisonUpdateDomainService;

        /// <summary>
        /// Only stores the references it is given and performs no null checks, so a missing
        /// dependency shows up only when a command first uses it.
        /// </summary>
        public CostEstimateCommandService(System.Func<IUnitOfWork> unitOfWorkFactory, ICurrentContext currentContext,
                                        IResourceUpdateDomainService resourceUpdateDomainService,
                                        IMatrixCostEstimateTemplateUpdateDomainService matrixCostEstimateTemplateUpdateDomainService,
                                        IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService,
                                        IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService,
                                        IQuotationComparisonUpdateDomainService quotationComparisonUpdateDomainService,
                                        ILockManager lockManager)
        : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            _resourceUpdateDomainService = resourceUpdateDomainService;
            _matrixCostEstimateTemplateUpdateDomainService = matrixCostEstimateTemplateUpdateDomainService;
            _directCostScheduleItemUpdateDomainService = directCostScheduleItemUpdateDomainService;
            _overheadCostScheduleItemUpdateDomainService = overheadCostScheduleItemUpdateDomainService;
            _quotationComparisonUpdateDomainService = quotationComparisonUpdateDomainService;
        }

        public UpdateDirectCostScheduleItemCostEstimateResponse UpdateDirectCostScheduleItemCostEstimate(
            UpdateDirectCostScheduleItemCostEstimateRequest request)
        {
            // The domain call sits inside a lambda so that it runs only when ExecuteWork invokes
            // it, and whatever ExecuteWork produces is returned unchanged as the response.
            return ExecuteWork(() =>
                    _directCostScheduleItemUpdateDomainService.UpdateCostEstimate(_currentContext.ProjectId,
                        request.ScheduleItemId, request.UpdateCostEstimateDto));
        }

        public UpdateOverheadCostScheduleItemCostEstimateResponse UpdateOverheadCostScheduleItemCostEstimate(
            UpdateOverheadCostScheduleItemCostEstimateRequest request)
        {
            return ExecuteWork(() =>
                    _overheadCostScheduleItemUpdateDomainService.UpdateCostEstimate(_currentContext.ProjectId,
                        request.ScheduleItemId, request.UpdateCostEstimateDto));
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public UpdateGroupResourceCostEstimateResponse UpdateGroupResourceCostEstimate(
            UpdateGroupResourceCostEstimateRequest request)
        {
            // The group is addressed by its name here, whereas SaveQuestionDefinesForGroupResource
            // addresses it by GroupResourceId.
            return ExecuteWork(() =>
                    _resourceUpdateDomainService.UpdateGroupResourceCostEstimate(_currentContext.ProjectId,
                        request.GroupName, request.UpdateCostEstimateDto));
        }

        public UpdateMatrixTemplateCostEstimateResponse UpdateMatrixTemplateCostEstimate(
            UpdateMatrixTemplateCostEstimateRequest request)
        {
            // A template is identified by both its matrix id and its own id, and the payload comes
            // last.
            return ExecuteWork(() =>
                    _matrixCostEstimateTemplateUpdateDomainService.UpdateMatrixCostEstimateTemplate(
                        _currentContext.ProjectId, request.MatrixId, request.MatrixCostEstimateTemplateId, request.UpdateCostEstimateDto));
        }

        public UpdateQuotationCostEstimateResponse UpdateQuotationCostEstimate(UpdateQuotationCostEstimateRequest request)
        {
            // A quotation cost estimate is keyed by the comparison and the quoter together.
            return ExecuteWork(() =>
                    _quotationComparisonUpdateDomainService.UpdateCostEstimate(_currentContext.ProjectId,
                        request.QuotationComparisonId, request.QuoterId, request.UpdateCostEstimateDto));
        }

        public SaveQuestionDefinesForScheduleItemResponse SaveQuestionDefinesForScheduleItem(SaveQuestionDefinesForScheduleItemRequest request)
        {
            // Only direct and overhead schedules support question defines, and the two branches
            // differ only in which domain service receives the same arguments.
            switch (request.CostScheduleType)
            {
                case CostScheduleType.DirectCostSchedule:
                    return ExecuteWork(() =>
                        _directCostScheduleItemUpdateDomainService.SaveQuestionDefines(_currentContext.ProjectId,
                            request.QuestionDefineList, request.ScheduleItemId));
                case CostScheduleType.OverheadCostSchedule:
                    return ExecuteWork(() =>
                        _overheadCostScheduleItemUpdateDomainService.SaveQuestionDefines(_currentContext.ProjectId,
                            request.QuestionDefineList, request.ScheduleItemId));
                // Any other schedule type throws before ExecuteWork is reached, so no work is
                // started for it.
                default:
                    throw new ExpertEstimationException("Question defines not support for this type of Cost Schedule");
            }
        }

        public SaveQuestionDefinesForGroupResourceResponse SaveQuestionDefinesForGroupResource(SaveQuestionDefinesForGroupResourceRequest request)
        {
            return ExecuteWork(() =>
                    _resourceUpdateDomainService.SaveQuestionDefines(_currentContext.ProjectId,
                        request.QuestionDefineList, request.GroupResourceId));
        }

        public SaveManagedDefinesResponse SaveManagedDefines(SaveManagedDefinesRequest request)
        {
            // Captured once before the switch, but only the group-resource branch uses this copy;
            // the other two branches read _currentContext.ProjectId inside their lambdas.
            var projectId = _currentContext.ProjectId;
            // The area alone selects the domain service, and request.CostEstimateId is passed as
            // the target id in every branch.
            switch (request.ManagedDefineArea)
            {
                case ManagedDefinesArea.DirectCostItemCostEstimate:
                    return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.SaveManagedDefines(_currentContext.ProjectId, request.ManagedDefineList, request.CostEstimateId));
                case ManagedDefinesArea.OverheadCostItemCostEstimate:
                    return ExecuteWork(() => _overheadCostScheduleItemUpdateDomainService.SaveManagedDefines(_currentContext.ProjectId, request.ManagedDefineList, request.CostEstimateId));
                case ManagedDefinesArea.GroupResourceCostEstimate:
                    return ExecuteWork(() => _resourceUpdateDomainService.SaveManagedDefines(projectId, request.ManagedDefineList, request.CostEstimateId));
                // Unlike SaveQuestionDefinesForScheduleItem, an unsupported area does not throw;
                // it returns a response whose only content is a single rejection reason built from
                // the area's ToDescription text, and ExecuteWork is never called.
                default:
                    return new SaveManagedDefinesResponse
                        {
                            ReasonsWhySaveWasRejected = new System.Collections.Generic.List<string>{
                                "Managed defines area: " + request.ManagedDefineArea.ToDescription() +  " not supported in this save method"}
                        };
            }

        }

        public SaveManagedDefinesForQuotationComparisonResponse SaveManagedDefinesForQuotationComparison(SaveManagedDefinesForQuotationComparisonRequest request)
        {
            // Here the identifiers come before the define list, while the schedule-item and
            // group-resource saves pass the list before the id.
            return ExecuteWork(() => _quotationComparisonUpdateDomainService.SaveManagedDefines(_currentContext.ProjectId, request.ComparisonId, request.QuoterId, request.ManagedDefineList));
        }

        public SaveManagedDefinesForMatrixCostEstimateTemplateResponse SaveManagedDefinesForMatrixCostEstimateTemplate(SaveManagedDefinesForMatrixCostEstimateTemplateRequest request)
        {
            // Follows the same argument order as UpdateMatrixTemplateCostEstimate: project,
            // matrix, template, then the payload.
            return ExecuteWork(() => _matrixCostEstimateTemplateUpdateDomainService.SaveManagedDefines(_currentContext.ProjectId, request.MatrixId, request.MatrixCostEstimateTemplateId, request.ManagedDefineList));
        }
    }
}
