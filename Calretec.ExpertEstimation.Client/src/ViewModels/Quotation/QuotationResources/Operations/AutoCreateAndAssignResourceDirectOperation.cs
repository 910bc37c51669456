using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.QuotationComparison;

namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationResources.Operations
{
    /// <summary>
    /// Has the server create a resource for each selected cost schedule item and add it to the
    /// quotation comparison (inserted at a line number, or set on the existing lines), the
    /// schedule items assigned to the new resources in their cost estimates. Runs at once (no
    /// undo) while the schedule items are locked in the lock scope.
    /// </summary>
    public class AutoCreateAndAssignResourceDirectOperation
    {
        private const string Title = "Auto Create Resource";

        private readonly Guid _lockScope;
        private readonly Guid _quotationComparisonId;
        private readonly int _lastLineNumber;
        private readonly SelectItemViewModel<DirectCostScheduleItemDataModel>[] _directItems;
        private readonly SelectItemViewModel<OverheadCostScheduleItemDataModel>[] _overheadItems;
        private readonly ILockManager _lockManager;
        private readonly bool _insertResources;
        private readonly IQuotationCommandService _quotationCommandService;

        public AutoCreateAndAssignResourceDirectOperation(Guid lockScope, Guid quotationComparisonId, int lastLineNumber,
            IEnumerable<SelectItemViewModel<DirectCostScheduleItemDataModel>> directItems,
            IEnumerable<SelectItemViewModel<OverheadCostScheduleItemDataModel>> overheadItems,
            ILockManager lockManager, bool insertResources, IQuotationCommandService quotationCommandService)
        {
            _lockScope = lockScope;
            _quotationComparisonId = quotationComparisonId;
            _lastLineNumber = lastLineNumber;
            _directItems = (directItems ?? Enumerable.Empty<SelectItemViewModel<DirectCostScheduleItemDataModel>>()).Where(i => i.IsSelected).ToArray();
            _overheadItems = (overheadItems ?? Enumerable.Empty<SelectItemViewModel<OverheadCostScheduleItemDataModel>>()).Where(i => i.IsSelected).ToArray();
            _lockManager = lockManager;
            _insertResources = insertResources;
            _quotationCommandService = quotationCommandService;
        }

        /// <summary>
        /// True when the server created the resources; false (after telling the user) when there
        /// was nothing to create, an item was locked elsewhere or the server refused.
        /// </summary>
        public bool Execute()
        {
            if (_directItems.Length == 0 && _overheadItems.Length == 0)
            {
                return false;
            }

            var request = new AutoCreateResourceRequest
            {
                QuotationComparisonId = _quotationComparisonId,
                DirectItems = _directItems.Select(i => ToRequestDto(i.Id)).ToList(),
                OverheadItems = _overheadItems.Select(i => ToRequestDto(i.Id)).ToList(),
                InsertResources = _insertResources,
                LastLineNumber = _lastLineNumber,
                LockScope = _lockScope
            };

            var itemIds = _directItems.Select(i => i.Id).Concat(_overheadItems.Select(i => i.Id)).ToArray();
            AutoCreateResourceResponse response = null;
            var rejectedLocks = _lockManager.PerformRequestWithLocks(
                () => response = _quotationCommandService.AutoCreateResource(request), _lockScope, itemIds);

            if (rejectedLocks.Any())
            {
                Alert.OfWarning(Title, "Resources can't be created while the cost schedule items are being edited.");
                return false;
            }

            if (response == null)
            {
                return false;
            }

            if (response.ErrorMessages.Any())
            {
                Alert.OfError(Title, string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ErrorMessage)));
                return false;
            }

            return true;
        }

        /// <summary>
        /// The resource goes into the item's cost estimate, in the default resource folder.
        /// </summary>
        private static CreateResourceCostScheduleRequestDto ToRequestDto(Guid scheduleItemId)
        {
            return new CreateResourceCostScheduleRequestDto
            {
                ScheduleId = scheduleItemId,
                FolderId = null,
                AddInCostEstimate = true
            };
        }
    }
}
