/*
 * Relays copied schedule items into existing target items of the current project's direct or
 * overhead cost schedule, and reverts such relays. Each paste runs inside the base class's
 * ExecuteWork. For every relay item it pastes the source cost estimate into the target, remaps the
 * target's resource through the request's id lookup, and then pastes the source's child items
 * beneath the target. Results are gathered per target item id, along with the first non-empty undo
 * operation id, which the client can later hand to the matching revert method. Project and client
 * ids for every domain call come from the injected current context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Extensions;


namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    /// <summary>
    /// Every public method passes its work to ExecuteWork from CommandServiceBase, which receives
    /// the unit-of-work factory and lock manager from this constructor.
    /// </summary>
    public class DataRelayCommandService : CommandServiceBase, IDataRelayCommandService
    {
        /// <summary>
        /// Supplies the ProjectId and ClientId passed to every domain-service call, so all pastes
        /// act on the caller's current project.
        /// </summary>
        private readonly ICurrentContext _currentContext;
        private readonly IDirectCostScheduleItemUpdateDomainService _directCostScheduleItemUpdateDomainService;
        private readonly IDirectCostScheduleItemCreationDomainService _directCostScheduleItemCreationDomainService;
        private readonly IOverheadCostScheduleItemUpdateDomainService _overheadCostScheduleItemUpdateDomainService;
        private readonly IOverheadCostScheduleItemCreationDomainService _overheadCostScheduleItemCreationDomainService;
        /// <summary>
        /// Used only by the direct paste, to read the schedule once and check whether each target
        /// item is a matrix item.
        /// </summary>
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly ICostEstimatesUpdateDomainService _costEstimatesUpdateDomainService;

        /// <summary>
        /// Stores the injected services without null checks, so a missing dependency surfaces only
        /// when a method first uses it.
        /// </summary>
        public DataRelayCommandService(ICurrentContext currentContext, IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService,
            IDirectCostScheduleItemCreationDomainService directCostScheduleItemCreationDomainService, IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService,
            IOverheadCostScheduleItemCreationDomainService overheadCostScheduleItemCreationDomainService, ICostEstimatesUpdateDomainService costEstimatesUpdateDomainService,
            IDirectCostScheduleRepository directCostScheduleRepository, Func<IUnitOfWork> unitOfWorkFactory, ILockManager lockManager) : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            this._directCostScheduleItemUpdateDomainService = directCostScheduleItemUpdateDomainService;
            this._directCostScheduleItemCreationDomainService = directCostScheduleItemCreationDomainService;
            this._overheadCostScheduleItemUpdateDomainService = overheadCostScheduleItemUpdateDomainService;
            this._overheadCostScheduleItemCreationDomainService = overheadCostScheduleItemCreationDomainService;
            this._costEstimatesUpdateDomainService = costEstimatesUpdateDomainService;
            this._directCostScheduleRepository = directCostScheduleRepository;
        }

        /// <summary>
        /// For each relay item, the steps run in this order: estimate paste (skipped for matrix
        /// targets), resource remap, matrix identifier copy (only when the source has one), and
        /// child paste. The first undo id from an estimate paste becomes the response's
        /// UndoableOperationId.
        /// </summary>
        public DirectDataRelayPasteResponse ExecuteDirectScheduleDataRelayOperation(DirectCostDataRelayPasteRequest request)
        {
            return ExecuteWork(() =>
            {
                // Stays Guid.Empty when no estimate paste returns a non-empty id, for example when
                // the relay list is empty or every target is a matrix item.
                Guid undoableOperationId = Guid.Empty;
                // Both maps are keyed by target item id, so a request naming the same target twice
                // makes Dictionary.Add throw partway through the loop.
                Dictionary<Guid, DirectCostScheduleCostEstimatePasteResponse> estimateResponses = new Dictionary<Guid, DirectCostScheduleCostEstimatePasteResponse>();
                Dictionary<Guid, DirectCostScheduleItemPasteResponse> childScheduleItemPasteResponses = new Dictionary<Guid, DirectCostScheduleItemPasteResponse>();
                // Read once before the loop, so the matrix-item check sees the schedule as it
                // stood before this paste. ItemsById is indexed directly, so a target id missing
                // from the schedule throws KeyNotFoundException.
                DirectCostSchedule schedule = _directCostScheduleRepository.GetForRead(_currentContext.ProjectId, false);
                foreach (DataRelayDirectCostScheduleItemClipboardModel copyPasteItem in request.DataRelayItems.DataRelayItems)
                {
                    // GetValueOrDefault yields false when the target id has no entry, so by
                    // default the pasted estimate does not replace the target's existing one.
                    bool replaceEstimate = request.ReplaceCostEstimateByScheduleItemId.GetValueOrDefault(copyPasteItem.TargetItemId);
                    // Prorata likewise defaults to false. The value is passed as
                    // ReflectQuantityChange together with SourceParentQuantity, so the paste
                    // service can scale the estimate to the target's quantity.
                    bool applyProrata = request.ApplyProrataByItemId.GetValueOrDefault(copyPasteItem.TargetItemId);

                    // for Direct schedule, child realized is based on the targetItemMode always
                    var childCostEstimateValueMode = request.CostEstimateModeByItemId.ContainsKey(copyPasteItem.TargetItemId)
                        ? request.CostEstimateModeByItemId[copyPasteItem.TargetItemId]
                        // default to the copied child item mode
                        : copyPasteItem.TargetItemMode;

					// MatrixItem paste copy estimates along with the structure and names/descriptions/units. So we only paste estimate if we are not pasting into a MatrixItem.
					// Scenario probably wont happen, but someone could do a multiple cell copy/paste into a matrix item. EA would lose the estimate, but would need to do a paste special to get it, where this behavior is A-OK
					if (schedule.ItemsById[copyPasteItem.TargetItemId].MatrixItemIdentifier == null)
                    {
					    // For direct schedule, need to collect responses for client ui updating.
					    DirectCostScheduleCostEstimatePasteResponse response =
						    _directCostScheduleItemUpdateDomainService.PasteCostEstimateLines(_currentContext.ProjectId,
							    new DirectCostScheduleCostEstimatePasteRequest
							    {
								    ScheduleItems = new List<PasteCostEstimateIntoParent>
								    {
									    new PasteCostEstimateIntoParent
									    {
										    // An explicit entry in CostEstimateModeByItemId wins.
										    // Otherwise the item's TargetItemMode is used, so a
										    // request with an empty mode map converts every
										    // estimate to its target's own mode.
										    ConvertEstimateToMode = childCostEstimateValueMode,
										    ReflectQuantityChange = applyProrata,
										    ParentId = copyPasteItem.TargetItemId,
										    ReplaceExistingCostEstimate = replaceEstimate
									    }
								    },
								    SourceParentQuantity = copyPasteItem.SourceItem.CostEstimate.ParentQuantity,
								    CostEstimate = copyPasteItem.SourceItem.CostEstimate,
								    TakeOffSetResolutions = request.TakeOffs?.ToList() ?? new List<TakeOffSetPasteRequest>(),
								    GlobalDefineResolutions = request.Globals?.ToList() ?? new List<GlobalDefinePasteRequestDto>(),
								    RenamedResourcesDuringPaste = request.RenamedResourcesDuringPaste?.ToDictionaryWithCapacity(k => k.Key, v => v.Value) ?? new Dictionary<string, string>(),
								    ResourceIdUpdateLookup = request.NewResourceIdsByOriginalId,
								    ResourceCurrenciesToUpdate = request.Currencies?.Select(c => new ResourceCurrencyPasteDto
								    {
									    PastedCurrencyCode = c.PastedCurrencyCode,
									    BaseCurrencyToCurrency = c.BaseCurrencyToCurrency,
									    CurrencyToBaseCurrency = c.CurrencyToBaseCurrency
								    }).ToList() ?? new List<ResourceCurrencyPasteDto>(),
								    CodeSetsPasteContext = request.Codes,
								    SourceCostEstimateParentId = copyPasteItem.SourceItem.Id,
								    Source = CostEstimateSource.DirectCostSchedule
							    });

						    // Recorded only for non-matrix targets, so the client receives no
						    // estimate response for targets that kept their own estimate.
						    estimateResponses.Add(copyPasteItem.TargetItemId, response);
						// Only the first non-empty undo id is kept; ids returned by later estimate
						// pastes in the same request are not returned to the caller.
						if (undoableOperationId == Guid.Empty)
						{
							undoableOperationId = response.UndoOperationId;
						}
				    }

                    // It doesn't appear like we need anything back from this, so not keeping the response.
                    _directCostScheduleItemUpdateDomainService.UpdateResources(_currentContext.ProjectId, _currentContext.ClientId, new[]
                    {
                        new UpdateDirectCostScheduleItemResourcesRequestDto
                        {
                            // Runs for every relay item, matrix targets included. For example, a
                            // source resource present as a key in NewResourceIdsByOriginalId is
                            // replaced by its mapped id, an unmapped one is kept, and a source
                            // with no resource sets the target's resource to null.
                            Id = copyPasteItem.TargetItemId,
                            ProjectId = _currentContext.ProjectId,
                            ResourceId = GetMappedResourceId(copyPasteItem.SourceItem.ResourceId, request.NewResourceIdsByOriginalId)
                        }
                    });

                    // When the source has no matrix identifier this step is skipped, leaving
                    // whatever identifier the target already has.
                    if (copyPasteItem.SourceItem.MatrixItemIdentifier != null)
                    {
                        _directCostScheduleItemUpdateDomainService.UpdateMatrixItemIdentifiers(_currentContext.ProjectId, _currentContext.ClientId,
                            new[]
                            {
                                new UpdateDirectCostScheduleItemMatrixItemIdentifierRequestDto
                                    {
                                        // A new MatrixItemIdentifier is built from the source's
                                        // matrix and item names instead of reusing the source's
                                        // object.
                                        Id = copyPasteItem.TargetItemId,
                                        MatrixItemIdentifier = new MatrixItemIdentifier(copyPasteItem.SourceItem.MatrixItemIdentifier.MatrixName, copyPasteItem.SourceItem.MatrixItemIdentifier.MatrixItemName)
                                    }
                            });
                    }

                    // Children are pasted under the existing target item, with
                    // IsSourceItemsOverhead false marking them as coming from a direct schedule.
                    // The same take-off, global define and resource-id resolutions used for the
                    // estimate are applied.
                    DirectCostScheduleItemPasteResponse childResponses = _directCostScheduleItemCreationDomainService.PasteDirectCostScheduleItemsUsingTargetItemId(_currentContext.ProjectId, _currentContext.ClientId, copyPasteItem.TargetItemId,
                            new DirectCostSchedulePasteRequest
                            {
                                CodeSetsPasteContext =  request.Codes,
                                CostScheduleItems= copyPasteItem.ChildItems.ToList(),
                                IsSourceItemsOverhead = false,
                                ItemNotes = request.ItemNotes,
                                NewGlobalDefines = request.Globals?.ToList() ?? new List<GlobalDefinePasteRequestDto>(),
                                NewTakeOffSets = request.TakeOffs?.ToList() ?? new List<TakeOffSetPasteRequest>(),
                                ResourceIdUpdateLookup = request.NewResourceIdsByOriginalId
                            }, true);
                        // Keyed by target, so the client can match each batch of new children to
                        // the item it was pasted under.
                        childScheduleItemPasteResponses.Add(copyPasteItem.TargetItemId, childResponses);
                }

                // The undo id here comes only from estimate pastes; child pastes contribute none.
                return new DirectDataRelayPasteResponse
                {
                    CostEstimateResponsesByTargetScheduleItemId = estimateResponses,
                    ChildScheduleItemPasteResponsesByTargetScheduleItemId = childScheduleItemPasteResponses,
                    UndoableOperationId = undoableOperationId
                };
            });
            
        }

        /// <summary>
        /// Mirrors the direct paste with differences: no schedule is read, the estimate is always
        /// pasted because there is no matrix-item check, no matrix identifier is copied, and the
        /// undo id is captured only after the child paste.
        /// </summary>
        public OverheadDataRelayPasteResponse ExecuteOverheadScheduleDataRelayOperation(OverheadCostDataRelayPasteRequest request)
        {
            return ExecuteWork(() =>
            {
                Guid undoableOperationId = Guid.Empty;
                Dictionary<Guid, OverheadCostScheduleCostEstimatePasteResponse> estimateResponses = new Dictionary<Guid, OverheadCostScheduleCostEstimatePasteResponse>();
                Dictionary<Guid, OverheadCostScheduleItemPasteResponse> childScheduleItemPasteResponses = new Dictionary<Guid, OverheadCostScheduleItemPasteResponse>();
                foreach (DataRelayOverheadCostScheduleItemClipboardModel copyPasteItem in request.DataRelayItems.DataRelayItems)
                {
                    // Missing entries default to false, as in the direct paste: no replacement and
                    // no quantity scaling.
                    bool replaceEstimate = request.ReplaceCostEstimateByScheduleItemId.GetValueOrDefault(copyPasteItem.TargetItemId);
                    bool applyProrata = request.ApplyProrataByItemId.GetValueOrDefault(copyPasteItem.TargetItemId);

                    // for OH schedule, the toplevel child scheduleitem will be based on the cost estimate's value mode specified by the user pasting OR the cost value mode of the target
                    // to direct, OH cost estimates are either "REALIZED" for PERIODIC or based on targetItemMode for TOTALCOST. If PERIODIC, toplevel child must be REALIZED.
                    var childCostEstimateValueMode = request.CostEstimateModeByItemId.ContainsKey(copyPasteItem.TargetItemId)
                        ? request.CostEstimateModeByItemId[copyPasteItem.TargetItemId]
                        // default to the copied child item mode
                        : copyPasteItem.TargetItemMode;


                    OverheadCostScheduleCostEstimatePasteResponse response =
                        _overheadCostScheduleItemUpdateDomainService.PasteCostEstimateLines(_currentContext.ProjectId,
                            new OverheadCostScheduleCostEstimatePasteRequest
                            {
                                ScheduleItems = new List<PasteCostEstimateIntoParent>
                                {
                                    new PasteCostEstimateIntoParent
                                    {
                                        // An explicit per-item mode takes precedence, otherwise
                                        // the item's TargetItemMode. The comment above gives the
                                        // mode rules for overhead estimates.
                                        ConvertEstimateToMode = childCostEstimateValueMode,
                                        ReflectQuantityChange = applyProrata,
                                        ParentId = copyPasteItem.TargetItemId,
                                        ReplaceExistingCostEstimate = replaceEstimate
                                    }
                                },
                                SourceParentQuantity = copyPasteItem.SourceItem.CostEstimate.ParentQuantity,
                                CostEstimate = copyPasteItem.SourceItem.CostEstimate,
                                TakeOffSetResolutions = request.TakeOffs?.ToList() ?? new List<TakeOffSetPasteRequest>(),
                                GlobalDefineResolutions = request.Globals?.ToList() ?? new List<GlobalDefinePasteRequestDto>(),
                                RenamedResourcesDuringPaste = request.RenamedResourcesDuringPaste?.ToDictionaryWithCapacity(k => k.Key, v => v.Value) ?? new Dictionary<string, string>(), 
                                ResourceIdUpdateLookup = request.NewResourceIdsByOriginalId,
                                ResourceCurrenciesToUpdate = request.Currencies?.Select(c => new ResourceCurrencyPasteDto
                                {
                                    PastedCurrencyCode = c.PastedCurrencyCode, 
                                    BaseCurrencyToCurrency = c.BaseCurrencyToCurrency,
                                    CurrencyToBaseCurrency = c.CurrencyToBaseCurrency
                                }).ToList() ?? new List<ResourceCurrencyPasteDto>(),
                                CodeSetsPasteContext = request.Codes,
                                SourceCostEstimateParentId = copyPasteItem.SourceItem.Id,
                                Source = CostEstimateSource.OverheadCostSchedule
                            });

                    // Every relay item gets an estimate response here, and a duplicate target id
                    // makes Add throw.
                    estimateResponses.Add(copyPasteItem.TargetItemId, response);
                    // It doesn't appear like we need anything back from this, so not keeping the response.
                    // No new names are applied.
                    _overheadCostScheduleItemUpdateDomainService.UpdateResources(_currentContext.ProjectId, _currentContext.ClientId, new[]
                    {
                        new UpdateOverheadCostScheduleItemResourcesRequestDto
                        {
                            // Resource remapping follows the same rule as the direct paste,
                            // through GetMappedResourceId.
                            Id = copyPasteItem.TargetItemId,
                            ProjectId = _currentContext.ProjectId,
                            ResourceId = GetMappedResourceId(copyPasteItem.SourceItem.ResourceId, request.NewResourceIdsByOriginalId)
                        }
                    });

                    // Apply PasteSpecial with overridden/copied value mode
                    OverheadCostScheduleItemPasteResponse childResponses =
                        _overheadCostScheduleItemCreationDomainService.PasteOverheadCostScheduleItemsUsingTargetItemId(_currentContext.ProjectId, _currentContext.ClientId, copyPasteItem.TargetItemId,
                            new OverheadCostSchedulePasteRequest
                            {
                                CodeSetsPasteContext = request.Codes,
                                CostScheduleItems = copyPasteItem.ChildItems.ToList(),
                                ItemNotes = request.ItemNotes,
                                NewGlobalDefines = request.Globals?.ToList() ?? new List<GlobalDefinePasteRequestDto>(),
                                NewTakeOffSets = request.TakeOffs?.ToList() ?? new List<TakeOffSetPasteRequest>(),
                                ResourceIdUpdateLookup = request.NewResourceIdsByOriginalId
                            }, true);
                    // Recorded before the undo id is checked, so both maps and the undo id reflect
                    // the same completed items.
                    childScheduleItemPasteResponses.Add(copyPasteItem.TargetItemId, childResponses);
                    // Same first-non-empty rule as the direct paste, taken from the estimate
                    // response rather than the child response.
                    if (undoableOperationId == Guid.Empty)
                    {
                        undoableOperationId = response.UndoOperationId;
                    }
                    
                }

                return new OverheadDataRelayPasteResponse
                {
                    CostEstimateResponsesByTargetScheduleItemId = estimateResponses,
                    ChildScheduleItemPasteResponsesByTargetScheduleItemId = childScheduleItemPasteResponses,
                    UndoableOperationId = undoableOperationId
                };
            });
            
        }

        /// <summary>
        /// The undo id must be the UndoableOperationId that ExecuteDirectScheduleDataRelayOperation
        /// returned. The returned response carries no data, and it is created only after
        /// ExecuteWork returns.
        /// </summary>
        public RevertDirectCostDataRelayOperationResponse RevertDirectCostDataRelayOperation(RevertDirectCostDataRelayOperationRequest request)
        {
            ExecuteWork(() =>
            {
                _directCostScheduleItemUpdateDomainService.RevertDirectCostDataRelayOperation(request.UndoableOperationId);
            });
            return new RevertDirectCostDataRelayOperationResponse();
        }

        /// <summary>
        /// The overhead counterpart of the direct revert; it expects the id returned by
        /// ExecuteOverheadScheduleDataRelayOperation and likewise returns an empty response.
        /// </summary>
        public RevertOverheadCostDataRelayOperationResponse RevertOverheadCostDataRelayOperation(RevertOverheadCostDataRelayOperationRequest request)
        {
            ExecuteWork(() =>
            {
                _overheadCostScheduleItemUpdateDomainService.RevertOverheadCostDataRelayOperation(request.UndoableOperationId);
            });
            return new RevertOverheadCostDataRelayOperationResponse();
        }

        /// <summary>
        /// Maps a copied resource id to the id it was given during this paste. For example, with
        /// lookup {A→B}, A yields B, C yields C, and null yields null. The lookup is dereferenced
        /// whenever itemResourceId has a value, so it must be non-null in that case.
        /// </summary>
        private Guid? GetMappedResourceId(Guid? itemResourceId, IDictionary<Guid, Guid> resourceIdLookups)
        {
            if (itemResourceId.HasValue)
            {
                return resourceIdLookups.ContainsKey(itemResourceId.Value)
                    ? (Guid?) resourceIdLookups[itemResourceId.Value]
                    : itemResourceId;
            }

            // A source item with no resource maps to no resource, and the lookup is never
            // consulted.
            return null;
        }
    }
}
