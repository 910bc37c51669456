/*
 * Caches the project's code sets as data models in a concurrent dictionary keyed by code set id.
 * Load clears the cache and fills it from one GetCodeSets call, publishing status changes through
 * IsLoaded. Server messages reach the cache by three paths: whole-set replacement from DTOs in the
 * message, in-place edits of one property on the cached model, and a fresh GetCodeSet fetch for
 * changes to codes or allocations. Every path publishes CodeSetUpdatedClientMessage for each set
 * it touched. Adding, inserting and removing sets also publish
 * CodeSetsAddedOrRemovedClientMessage. DTO conversion turns missing collections into empty ones
 * and separates each set's root code from its other codes.
 */
#nullable enable
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CodeSets;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CodeSets.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Client.Providers
{
    /// <summary>
    /// Client copy of the project's code sets with their codes, keyed by code set id. Load fills it
    /// from the code set query service. Server notices that carry whole code sets replace the
    /// cached set; notices that change single codes or their allocations reload that one set from
    /// the server. Each change is republished as a CodeSetUpdatedClientMessage.
    /// </summary>
    public class CodeProvider : ICodeProvider,
                                IModelDataProvider,
                                IHandle<CodeSetAddedMessage>,
                                IHandle<CodeSetsInsertedMessage>,
                                IHandle<CodeSetsUpdatedMessage>,
                                IHandle<CodeSetsRemovedMessage>,
                                IHandle<CodeSetNameChangedMessage>,
                                IHandle<CodeSetDescriptionChangedMessage>,
                                IHandle<CodeSetReferenceChangedMessage>,
                                IHandle<CodeSetInheritAllocationsModeChangedMessage>,
                                IHandle<CodeSetValuesCalculatedBasedOnSpreadResultsChangedMessage>,
                                IHandle<CodeAllocationResultsCalculatedMessage>,
                                IHandle<CodeAddedMessage>,
                                IHandle<CodesPastedMessage>,
                                IHandle<CodesReInsertedMessage>,
                                IHandle<CodesUpdatedMessage>,
                                IHandle<CodesRemovedMessage>,
                                IHandle<DirectCostScheduleItemCodeAllocationsChangedMessage>,
                                IHandle<OverheadCostScheduleItemCodeAllocationsChangedMessage>,
                                IHandle<DirectScheduleCostEstimateLineAllocationsUpdatedMessage>,
                                IHandle<OverheadScheduleCostEstimateLineAllocationsUpdatedMessage>,
                                IHandle<GroupResourceCostEstimateLineAllocationsUpdatedMessage>,
                                IHandle<MatrixTemplateCostEstimateLineAllocationsUpdatedMessage>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly ICodeSetQueryService _codeSetQueryService;
        // A ConcurrentDictionary, so lookups, snapshots and replacements from the various handlers
        // need no lock of their own.
        private readonly ConcurrentDictionary<Guid, CodeSetDataModel> _codeSets = new ConcurrentDictionary<Guid, CodeSetDataModel>();
        // ReloadCodeSet reads this field directly, so its check does not depend on the status
        // message.
        private bool _isLoaded;

        public CodeProvider(IClientEventBroker clientEventBroker, ICodeSetQueryService codeSetQueryService)
        {
            _clientEventBroker = clientEventBroker;
            _codeSetQueryService = codeSetQueryService;
        }

        /// <summary>
        /// Every assignment publishes a status: Loaded for true, Initial for false.
        /// </summary>
        public bool IsLoaded
        {
            get => _isLoaded;
            private set
            {
                _isLoaded = value;
                _clientEventBroker.PublishClientMessage(new CodeProviderLoadingStatusChangedClientMessage(
                    _isLoaded ? ProviderLoadedStatus.Loaded : ProviderLoadedStatus.Initial));
            }
        }

        public void Clear()
        {
            // The cache is emptied first, then Initial is published through IsLoaded.
            _codeSets.Clear();
            IsLoaded = false;
        }

        public void Load(CancellationToken cancelToken)
        {
            Clear();
            // Loading follows the Initial that Clear published, and is sent even when the load is
            // then cancelled.
            _clientEventBroker.PublishClientMessage(new CodeProviderLoadingStatusChangedClientMessage(ProviderLoadedStatus.Loading));

            if (cancelToken.IsCancellationRequested)
            {
                // A cancelled load publishes Initial again and leaves the cache empty.
                IsLoaded = false;
                return;
            }

            // The token is not checked after this synchronous call. If the server returns a
            // repeated id, the last DTO wins.
            foreach (var codeSetDto in _codeSetQueryService.GetCodeSets(new GetAllCodeSetsRequest()).CodeSets)
            {
                _codeSets[codeSetDto.Id] = ToDataModel(codeSetDto);
            }

            IsLoaded = true;
        }

        public bool TryGetCodeSet(Guid codeSetId, out CodeSetDataModel? codeSet)
        {
            // On false, codeSet is null.
            return _codeSets.TryGetValue(codeSetId, out codeSet);
        }

        /// <summary>
        /// A snapshot array of the cached code sets.
        /// </summary>
        public IEnumerable<CodeSetDataModel> GetAllCodeSets()
        {
            // The array is a snapshot, so callers do not see sets added or removed after the call.
            return _codeSets.Values.ToArray();
        }

        /// <summary>
        /// Every code of every cached set, each set's root code included.
        /// </summary>
        public IEnumerable<CodeDataModel> GetAllCodes()
        {
            // Values is copied before flattening, and the flattened codes are copied again into a
            // fixed array.
            return _codeSets.Values.ToArray().SelectMany(s => s.Items).ToArray();
        }

        #region Messages

        public void Handle(CodeSetAddedMessage message)
        {
            // ReplaceCodeSets publishes the per-set update first, then the added-or-removed notice
            // with no removed ids.
            ReplaceCodeSets(new[] { message.CodeSet });
            PublishCodeSetsAddedOrRemoved(null);
        }

        public void Handle(CodeSetsInsertedMessage message)
        {
            ReplaceCodeSets(message.CodeSets);
            PublishCodeSetsAddedOrRemoved(null);
        }

        // A plain update publishes only per-set notices, not the added-or-removed one.
        public void Handle(CodeSetsUpdatedMessage message) => ReplaceCodeSets(message.CodeSets);

        [HandleInBackground]
        public void Handle(CodeAllocationResultsCalculatedMessage message)
        {
            // A null Results list publishes no per-set notices, but the results-updated client
            // message is still sent.
            ReplaceCodeSets(message.Results);
            _clientEventBroker.PublishClientMessage(new CodeAllocationResultsUpdatedClientMessage());
        }

        public void Handle(CodeSetsRemovedMessage message)
        {
            // Ids not in the cache give no per-set notice.
            foreach (var codeSetId in message.CodeSetIds)
            {
                if (_codeSets.TryRemove(codeSetId, out _))
                {
                    _clientEventBroker.PublishClientMessage(new CodeSetUpdatedClientMessage(codeSetId));
                }
            }

            // The notice carries every id from the message, including ones that were not cached.
            PublishCodeSetsAddedOrRemoved(message.CodeSetIds);
        }

        public void Handle(CodeSetNameChangedMessage message) => UpdateCodeSet(message.CodeSetId, s => s.Name = message.Name);

        public void Handle(CodeSetDescriptionChangedMessage message) => UpdateCodeSet(message.CodeSetId, s => s.Description = message.Description);

        public void Handle(CodeSetReferenceChangedMessage message) => UpdateCodeSet(message.CodeSetId, s => s.Reference = message.Reference);

        public void Handle(CodeSetInheritAllocationsModeChangedMessage message) =>
            UpdateCodeSet(message.CodeSetId, s => s.InheritAllocationsMode = message.InheritAllocationsMode);

        public void Handle(CodeSetValuesCalculatedBasedOnSpreadResultsChangedMessage message) =>
            UpdateCodeSet(message.CodeSetId, s => s.ValuesCalculatedBasedOnSpreadResults = message.ValuesCalculatedBasedOnSpreadResults);

        [HandleInBackground]
        public void Handle(CodeAddedMessage message)
        {
            if (message.Code == null) { return; }
            ReloadCodeSet(message.Code.CodeSetId);
        }

        [HandleInBackground]
        public void Handle(CodesPastedMessage message) => ReloadCodeSet(message.CodeSetId);

        [HandleInBackground]
        public void Handle(CodesReInsertedMessage message) => ReloadCodeSet(message.CodeSetId);

        [HandleInBackground]
        public void Handle(CodesUpdatedMessage message) => ReloadCodeSet(message.CodeSetId);

        [HandleInBackground]
        public void Handle(CodesRemovedMessage message) => ReloadCodeSet(message.CodeSetId);

        [HandleInBackground]
        public void Handle(DirectCostScheduleItemCodeAllocationsChangedMessage message) => ReloadCodeSet(message.CodeSetId);

        [HandleInBackground]
        public void Handle(OverheadCostScheduleItemCodeAllocationsChangedMessage message) => ReloadCodeSet(message.CodeSetId);

        [HandleInBackground]
        public void Handle(DirectScheduleCostEstimateLineAllocationsUpdatedMessage message) => ReloadCodeSet(message.CodeSetId);

        [HandleInBackground]
        public void Handle(OverheadScheduleCostEstimateLineAllocationsUpdatedMessage message) => ReloadCodeSet(message.CodeSetId);

        [HandleInBackground]
        public void Handle(GroupResourceCostEstimateLineAllocationsUpdatedMessage message) => ReloadCodeSet(message.CodeSetId);

        [HandleInBackground]
        public void Handle(MatrixTemplateCostEstimateLineAllocationsUpdatedMessage message) => ReloadCodeSet(message.CodeSetId);

        #endregion Messages

        private void PublishCodeSetsAddedOrRemoved(IEnumerable<Guid>? removed)
        {
            // The first argument is true while at least one set remains cached.
            _clientEventBroker.PublishClientMessage(new ClientInfrastructure.Events.Messages.CodeSetsAddedOrRemovedClientMessage(
                !_codeSets.IsEmpty, removed?.ToArray()));
        }

        private void UpdateCodeSet(Guid codeSetId, Action<CodeSetDataModel> update)
        {
            // An unknown id changes nothing and publishes nothing.
            if (!_codeSets.TryGetValue(codeSetId, out var codeSet)) { return; }

            // Unlike replacement, this edits the cached object itself, so anyone holding that
            // model sees the change.
            update(codeSet);
            _clientEventBroker.PublishClientMessage(new CodeSetUpdatedClientMessage(codeSetId));
        }

        private void ReplaceCodeSets(IEnumerable<CodeSetDto>? codeSetDtos)
        {
            // A null list is ignored, and null entries in the list are skipped.
            if (codeSetDtos == null) { return; }

            foreach (var codeSetDto in codeSetDtos.Where(dto => dto != null))
            {
                // The whole model is swapped, so references to the previous model keep the old
                // data.
                _codeSets[codeSetDto.Id] = ToDataModel(codeSetDto);
                _clientEventBroker.PublishClientMessage(new CodeSetUpdatedClientMessage(codeSetDto.Id));
            }
        }

        /// <summary>
        /// Fetches one code set again after its codes or their allocations changed; a set the
        /// server no longer has is dropped from the cache.
        /// </summary>
        private void ReloadCodeSet(Guid codeSetId)
        {
            // Before Load finishes, or after Clear, reload notices are ignored. An empty id is
            // also ignored.
            if (!_isLoaded || codeSetId == Guid.Empty) { return; }

            // This is one synchronous server call for each notice.
            var codeSetDto = _codeSetQueryService.GetCodeSet(new GetCodeSetRequest { CodeSetId = codeSetId }).CodeSet;
            if (codeSetDto == null)
            {
                _codeSets.TryRemove(codeSetId, out _);
            }
            else
            {
                _codeSets[codeSetId] = ToDataModel(codeSetDto);
            }

            // The notice goes out whether the set was replaced or dropped.
            _clientEventBroker.PublishClientMessage(new CodeSetUpdatedClientMessage(codeSetId));
        }

        private static CodeSetDataModel ToDataModel(CodeSetDto dto)
        {
            // When the DTO has no root code, one is built from the set's id and name.
            var rootCode = ToDataModel(dto.RootCode ?? new CodeDto { Id = Guid.Empty, CodeSetId = dto.Id, Name = dto.Name });
            // The root is removed from the codes by id so it is not kept twice. For example, Items
            // [R, A, B] with RootCode R gives codes [A, B]. With no RootCode, every item is kept.
            var codes = (dto.Items ?? new List<CodeDto>())
                        .Where(c => dto.RootCode == null || c.Id != dto.RootCode.Id)
                        .Select(ToDataModel)
                        .ToArray();

            return new CodeSetDataModel(dto.Id, dto.Name, dto.Description, dto.Reference, dto.ValuesCalculatedBasedOnSpreadResults,
                dto.InheritAllocationsMode, codes, rootCode);
        }

        private static CodeDataModel ToDataModel(CodeDto dto)
        {
            // Each collection missing from the DTO becomes an empty one. Allocation DTOs are
            // projected into data models that carry this code's id where the constructor needs it.
            return new CodeDataModel(
                dto.Id,
                dto.CodeSetId,
                dto.CodeType,
                dto.ParentId,
                dto.Name,
                dto.Description,
                dto.Quantity,
                dto.Unit,
                dto.LookupValue,
                dto.AllocatedResourceIds ?? new List<Guid>(),
                (dto.DirectScheduleItemAllocations?.DirectScheduleItemAllocations ?? new List<CodeDirectScheduleItemAllocationDto>())
                    .Select(a => new CodeScheduleItemAllocationDataModel(dto.Id, a.Id, a.ScheduleItemId, a.AllocatedPercentage, a.AllocationType))
                    .ToList(),
                dto.AllocatedOverheadCostScheduleItems ?? new Dictionary<Guid, decimal>(),
                (dto.DirectScheduleCostEstimateLineAllocations?.AllocatedScheduleCostEstimateLines ?? new List<DirectScheduleCostEstimateLineAllocationForCodeDto>())
                    .Select(a => new DirectScheduleCostEstimateLineAllocationForCodeDataModel(a.ScheduleItemId, a.EstimateLineId, a.AllocationType))
                    .ToList(),
                ToLines(dto.OverheadScheduleCostEstimateLineAllocations),
                ToLines(dto.GroupResourceCostEstimateLineAllocations),
                (dto.MatrixTemplateAllocations?.MatrixTemplateCodeAllocationsDtos ?? new List<MatrixTemplateCodeAllocationsDto>())
                    .Select(a => new MatrixTemplateCodeAllocationDataModel(a.MatrixId, a.MatrixTemplateIds ?? new List<Guid>()))
                    .ToList(),
                (dto.MatrixTemplateCostEstimateLineAllocations?.AllocatedCostEstimateLines ?? new List<CostEstimateLineAllocationForCodeDto>())
                    .Select(a => new MatrixTemplateCostEstimateLineAllocationForCodeDataModel(
                        (a as MatrixTemplateCostEstimateLineAllocationForCodeDto)?.MatrixId ?? Guid.Empty, a.ParentId, a.EstimateLineId))
                    .ToList(),
                ToDataModel(dto.ResourceUsage),
                dto.CarbonFactorUsage ?? new Dictionary<Guid, decimal>(),
                dto.ResourceTypeAmountAllocated ?? new Dictionary<Enums.ResourceType, decimal>(),
                dto.EscalationTotalPerResourceType ?? new Dictionary<Enums.ResourceType, decimal>(),
                (dto.ResourceUsagePerScheduleItem ?? new Dictionary<Guid, ResourceUsageDto>()).ToDictionary(p => p.Key, p => ToDataModel(p.Value)),
                dto.IncomePerScheduleItem ?? new Dictionary<Guid, decimal>(),
                dto.Income);
        }

        // A null map gives an empty one; a null entry or null Lines gives an empty list. The other
        // lists are copied, so the model does not share them with the DTO.
        private static Dictionary<Guid, List<Guid>> ToLines(Dictionary<Guid, Dtos.Codes.NestedCollectionDtos.LineAllocationsDto>? allocations)
        {
            return (allocations ?? new Dictionary<Guid, Dtos.Codes.NestedCollectionDtos.LineAllocationsDto>())
                .ToDictionary(p => p.Key, p => p.Value?.Lines?.ToList() ?? new List<Guid>());
        }

        private static ResourceUsageDataModel ToDataModel(ResourceUsageDto? dto)
        {
            // Unlike the other collections, missing dictionaries stay null here. A null DTO gives
            // a model with both maps null; present maps are copied.
            return new ResourceUsageDataModel(
                dto?.ResourceQuantities != null ? new Dictionary<Guid, decimal>(dto.ResourceQuantities) : null,
                dto?.UnitQuantities != null ? new Dictionary<string, decimal>(dto.UnitQuantities) : null);
        }
    }
}
