/*
 * Refreshes spreadsheet-backed managed defines on the cost estimates behind direct and overhead
 * cost schedule items, and saves them back when the tokenised named-cell resolution service
 * reports a change. Each check starts from a ManagedDefineNamedCellResolutionContext, built either
 * for one item by CreateContext or for every schedule item by
 * CheckAllTokenisedNamedCellReferences. CheckTokenisedNamedCellReferences then runs the resolution
 * service on that context. On a change, it copies matching named-cell names and values from the
 * project's attachments into the context's define DTOs, then sends them to the update service for
 * the context's schedule type. The two estimate dictionaries are per-instance state shared by
 * successive CreateContext calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Contexts;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Services;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.Base
{
    public abstract class CheckManagedDefineTokenisedNameCellReferencesBase : EventHandlerBase
    {
        #region Private Member Variables

        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        protected readonly IDirectCostEstimateAggregateRepository DirectCostEstimateAggregateRepository;
        private readonly IDirectCostScheduleItemUpdateDomainService _directCostScheduleItemUpdateDomainService;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        protected readonly IOverheadCostEstimateAggregateRepository OverheadCostEstimateAggregateRepository;
        private readonly IOverheadCostScheduleItemUpdateDomainService _overheadCostScheduleItemUpdateDomainService;
        private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
        private readonly ITokenisedNameCellResolutionService _namedCellResolutionService;
        private readonly IProjectAttachmentRepository _projectAttachmentRepository;

        /// <summary>
        /// Filled by CreateContext from the write-side repository on its first call for the
        /// matching schedule type (via ??=). They are then reused for every later CreateContext
        /// call on this instance, without reloading.
        /// </summary>
        private IDictionary<Guid, IUpdatableCostEstimate> _directCostEstimatesById;
        private IDictionary<Guid, IUpdatableCostEstimate> _overheadCostEstimatesById;


        #endregion


        #region Constructor

        protected CheckManagedDefineTokenisedNameCellReferencesBase(
            IUnitOfWork unitOfWork,
            IDirectCostScheduleRepository directCostScheduleRepository, 
            IDirectCostEstimateAggregateRepository directCostEstimateAggregateRepository,
            IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService, 
            IOverheadCostScheduleRepository overheadCostScheduleRepository, 
            IOverheadCostEstimateAggregateRepository overheadCostEstimateAggregateRepository,
            IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService, 
            IProjectPropertiesDomainService projectPropertiesDomainService, 
            ITokenisedNameCellResolutionService namedCellResolutionService, 
            IProjectAttachmentRepository projectAttachmentRepository) : base(unitOfWork)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            DirectCostEstimateAggregateRepository = directCostEstimateAggregateRepository;
            _directCostScheduleItemUpdateDomainService = directCostScheduleItemUpdateDomainService;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            OverheadCostEstimateAggregateRepository = overheadCostEstimateAggregateRepository;
            _overheadCostScheduleItemUpdateDomainService = overheadCostScheduleItemUpdateDomainService;
            _projectPropertiesDomainService = projectPropertiesDomainService;
            _namedCellResolutionService = namedCellResolutionService;
            _projectAttachmentRepository = projectAttachmentRepository;
        }

        #endregion

        /// <summary>
        /// Refreshing and saving happen only when ResolveNamedCells returns true. The spreadsheet
        /// values are written into the defines before the save, so the saved list carries both the
        /// resolved reference and its current cell value.
        /// </summary>
        protected void CheckTokenisedNamedCellReferences(ManagedDefineNamedCellResolutionContext context)
        {
            var somethingChanged = _namedCellResolutionService.ResolveNamedCells(context);
            if (!somethingChanged) return;
            UpdateSpreadsheetValue(context);
            SaveUpdatedManagedDefines(context);
        }

        /// <summary>
        /// Indexes the project's attachments by Id, then edits each define in place. A define is
        /// skipped when its named reference is blank, its SpreadsheetId matches no attachment, or
        /// no named cell in that attachment matches. For example, a reference "rate" matching a
        /// cell named "Rate" becomes "Rate" and takes that cell's value.
        /// </summary>
        private void UpdateSpreadsheetValue(ManagedDefineNamedCellResolutionContext context)
        {
            var attachmentsRepositoryItems = _projectAttachmentRepository.GetForRead(context.ProjectId)
                .Items.ToDictionaryWithCapacity(k => k.Id);
            foreach (var define in context.ManagedDefines)
            {
                if (define.SpreadsheetNamedReference.IsNullOrWhiteSpace()) continue;
                var attachment = attachmentsRepositoryItems.GetValueOrDefault(define.SpreadsheetId);
                if (attachment == null) continue;
                // The first match wins, comparing names case-insensitively under the current
                // culture.
                var namedCell = attachment.NamedCellDefineList.Items.FirstOrDefault(nc => nc.Name.Equals(define.SpreadsheetNamedReference, StringComparison.CurrentCultureIgnoreCase));
                if (namedCell == null) continue;
                define.SpreadsheetNamedReference = namedCell.Name;
                define.SpreadsheetValue = namedCell.Value;
            }
        }

        /// <summary>
        /// Builds a context for one schedule item, using a map from project user column Id to
        /// Reference. Unlike CheckAllTokenisedNamedCellReferences, it throws when the item's cost
        /// estimate cannot be found.
        /// </summary>
        protected ManagedDefineNamedCellResolutionContext CreateContext(
            Guid projectId,
            ICostScheduleItem item,
            CostScheduleType scheduleType)
        {
            var userDefinedRefernceById = _projectPropertiesDomainService.GetScheduleProperties(projectId)
                .ProjectUserColumns
                .ToDictionaryWithCapacity(k => k.Id, v => v.Reference);

            // Every schedule type other than DirectCostSchedule reads the overhead estimates. The
            // chosen dictionary is loaded for write within the unit of work only when its cache
            // field is still null.
            var costEstimatesById = scheduleType != CostScheduleType.DirectCostSchedule
                ? _overheadCostEstimatesById ??= OverheadCostEstimateAggregateRepository.GetForWrite(projectId, UnitOfWork).ItemsById
                : _directCostEstimatesById ??= DirectCostEstimateAggregateRepository.GetForWrite(projectId, UnitOfWork).ItemsById;

            if (!costEstimatesById.TryGetValue(item.CostEstimateId, out var costEstimate))
                throw new ArgumentException($"Could not find a {scheduleType.ToDescription()} Cost Estimate with an Id of {item.CostEstimateId}");

            return CreateContextInternal(projectId, item, scheduleType, costEstimate, userDefinedRefernceById);
        }

        /// <summary>
        /// Translates every define on the estimate into a DTO array. UpdateSpreadsheetValue edits
        /// these DTOs and SaveUpdatedManagedDefines sends them back.
        /// </summary>
        private ManagedDefineNamedCellResolutionContext CreateContextInternal(
            Guid projectId, 
            ICostScheduleItem item, 
            CostScheduleType scheduleType,
            ICostEstimate costEstimate,
            Dictionary<Guid, string> userDefinedReferencesById)
        {
            var definesList = costEstimate
                .ManagedDefines
                .Defines
                .Select(ManagedDefineTranslation.ToDto)
                .ToArray();

            return new ManagedDefineNamedCellResolutionContext(projectId, definesList, item, scheduleType, userDefinedReferencesById);
        }

        /// <summary>
        /// Picks the update service by the context's schedule type and wraps the defines in a fresh
        /// list DTO. Any type other than direct or overhead throws ArgumentOutOfRangeException.
        /// This includes a context CreateContext built for another type, if resolution reports a
        /// change.
        /// </summary>
        private void SaveUpdatedManagedDefines(ManagedDefineNamedCellResolutionContext context)
        {
            switch (context.CostScheduleType)
            {
                case CostScheduleType.DirectCostSchedule:
                    _directCostScheduleItemUpdateDomainService.SaveManagedDefines(context.ProjectId,
                        new ManagedDefineListDto { ManagedDefines = context.ManagedDefines.ToList() },
                        context.CostScheduleItemId);
                    break;
                case CostScheduleType.OverheadCostSchedule:
                    _overheadCostScheduleItemUpdateDomainService.SaveManagedDefines(context.ProjectId,
                        new ManagedDefineListDto { ManagedDefines = context.ManagedDefines.ToList() },
                        context.CostScheduleItemId);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Loads both schedules and both estimate sets read-only up front, whatever the flags say.
        /// It builds the user column reference map once and shares it across all contexts. Each
        /// item is resolved and saved on its own, so one item's change does not wait for the rest.
        /// </summary>
        protected void CheckAllTokenisedNamedCellReferences(Guid projectId, bool checkDirectCosts = true, bool checkOverheadCosts = true)
        {
            var userReferencesById = _projectPropertiesDomainService.GetScheduleProperties(projectId).ProjectUserColumns.ToDictionaryWithCapacity(k => k.Id, v => v.Reference);
            var directCostSchedule = _directCostScheduleRepository.GetForRead(projectId);
            var directChargesById = DirectCostEstimateAggregateRepository.GetForRead(projectId).ItemsById;
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(projectId);
            var overheadChargesById = OverheadCostEstimateAggregateRepository.GetForRead(projectId).ItemsById;

            if (checkDirectCosts)
            {
                foreach (var directCostScheduleItem in directCostSchedule.ItemsById.Values)
                {
                    var charge = directChargesById.GetValueOrDefault(directCostScheduleItem.CostEstimateId);
                    var defines = charge?.ManagedDefines?.Defines;
                    // Items whose estimate is missing or has no defines are skipped rather than
                    // treated as errors.
                    if (defines == null || defines.IsNullOrEmpty()) continue;
                    var context = CreateContextInternal(
                        projectId,
                        directCostScheduleItem,
                        CostScheduleType.DirectCostSchedule,
                        charge,
                        userReferencesById
                    );
                    CheckTokenisedNamedCellReferences(context);
                }
            }
            // Overhead items are checked after the direct ones, and only when checkOverheadCosts
            // is true.
            if (!checkOverheadCosts) return;
            foreach (var overheadCostScheduleItem in overheadCostSchedule.ItemsById.Values)
            {
                var charge = overheadChargesById.GetValueOrDefault(overheadCostScheduleItem.CostEstimateId);
                var defines = charge?.ManagedDefines?.Defines;
                if (defines == null || defines.IsNullOrEmpty()) continue;
                var context = CreateContextInternal(
                    projectId,
                    overheadCostScheduleItem,
                    CostScheduleType.OverheadCostSchedule, 
                    charge,
                    userReferencesById
                );
                CheckTokenisedNamedCellReferences(context);
            }
        }
    }
}
