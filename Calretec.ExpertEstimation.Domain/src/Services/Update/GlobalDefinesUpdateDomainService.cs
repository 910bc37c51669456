/*
 * Applies edits to a project's global define list (the named values stored in one aggregate per
 * project) and raises one GlobalDefinesUpdated fact per call whenever that call changes something.
 * Each public method first loads the aggregate through the repository with the shared unit of
 * work, then works on its items. Update matches incoming defines to stored ones by name, adds,
 * removes and changes them, and then refreshes cost item quantities. The other methods link
 * defines to spreadsheet named cells or unlink them, rename a define and replace its uses, or
 * paste new defines. Removal, change and spreadsheet import are gated by domain checks for
 * references and locks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.GlobalDefines;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Facts.GlobalDefineFacts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.GlobalDefine;
using Calretec.ExpertEstimation.WebServices.ProjectAttachments;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.WebServices.Shared.Responses;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Write-side service for the global define aggregate; the UnitOfWork handed to the base class
    /// is the same one each method passes to GetForWrite, so every change made here belongs to that
    /// unit of work.
    /// </summary>
    public class GlobalDefinesUpdateDomainService : DomainServiceThatWritesAggregates, IGlobalDefinesUpdateDomainService
    {
        /// <summary>
        /// The repository loads the aggregate for writing; the three other services are called
        /// after defines change, to refresh cost item quantities or to replace a renamed define's
        /// uses.
        /// </summary>
        private readonly IGlobalDefineListRepository _globalDefineListRepository;
        private readonly IGlobalDefineSubstitutionDomainService _globalDefineSubstitutionDomainService;
        private readonly IDirectCostScheduleItemUpdateDomainService _directCostScheduleItemUpdateDomainService;
        private readonly IOverheadCostScheduleItemUpdateDomainService _overheadCostScheduleItemUpdateDomainService;

        public GlobalDefinesUpdateDomainService(IUnitOfWork unitOfWork,
            IGlobalDefineListRepository globalDefineListRepository,
            IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService,
            IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService,
            IGlobalDefineSubstitutionDomainService globalDefineSubstitutionDomainService) : base(unitOfWork)
        {
            _globalDefineListRepository = globalDefineListRepository;
            _directCostScheduleItemUpdateDomainService = directCostScheduleItemUpdateDomainService;
            _overheadCostScheduleItemUpdateDomainService = overheadCostScheduleItemUpdateDomainService;
            _globalDefineSubstitutionDomainService = globalDefineSubstitutionDomainService;
        }

        /// <summary>
        /// Gives true only when the ids match and at least one editable field differs, so an
        /// incoming entry whose Id differs from the stored define with the same name is not counted
        /// as an update.
        /// </summary>
        private bool IsDifferent(GlobalDefineDto dto, GlobalDefine entity)
        {
            return dto.Id == entity.Id
                   && (
                       dto.Value != entity.Value
                       || dto.SortOrder != entity.SortOrder
                       || dto.Description != entity.Description
                       || dto.Reference != entity.Reference
                       || dto.Category != entity.Category
                       || dto.SpreadsheetId != entity.SpreadsheetId
                       || dto.SpreadsheetNamedReference != entity.SpreadsheetNamedReference
                   );
        }

        /// <summary>
        /// Reconciles the stored list with the full incoming list. Stored names missing from the
        /// input are removal candidates, incoming names not yet stored are added, and names in both
        /// are updated when IsDifferent holds. Rejection reasons go into the returned SaveResponse
        /// rather than being thrown.
        /// </summary>
        public SaveResponse Update(Guid projectId, GlobalDefineListDto globalDefineList,
            LockDto[] projectLocks, UpdateQuantityRequestDto[] prorataRequests)
        {
            var response = new SaveResponse();
            var globalDefinesAggregate = _globalDefineListRepository.GetForWrite(projectId, UnitOfWork);
            // The incoming list takes the version of the aggregate just loaded, replacing whatever
            // version the caller sent.
            globalDefineList.Version = globalDefinesAggregate.Version;
            var existingDefinesLookup = globalDefinesAggregate.Items;
            // we need to match items up using name because new items don't have a valid id before we've added them
            var incomingDefinesLookup = globalDefineList.GlobalDefines.ToDictionary(k => k.Name);
            // String == is ordinal and case-sensitive, so "Rate" and "rate" count as two different
            // defines and each is added or removed on its own.
            var newDefinesToAdd = globalDefineList.GlobalDefines.Where(gd => !existingDefinesLookup.Any(x => x.Name == gd.Name))
                .ToArray();
            var existingDefinesToRemove = existingDefinesLookup.Where(gd => !incomingDefinesLookup.ContainsKey(gd.Name)).ToArray();
            var definesToUpdate = existingDefinesLookup.Where(gd => incomingDefinesLookup.ContainsKey(gd.Name) && IsDifferent(incomingDefinesLookup[gd.Name], gd)).ToArray();

            var dirty = false;
            var globalDefinesUpdated = new GlobalDefinesUpdated(projectId, globalDefinesAggregate);
            if (newDefinesToAdd.Any())
            {
                var added = globalDefinesAggregate.AddGlobalDefines(newDefinesToAdd);
                globalDefinesUpdated.AddedDefineIds = added.Select(d => d.Id).ToArray();
                dirty = true;
            }

            // Removal does not depend on the lock check for updates. Defines that are still
            // referenced stay in the list, and their reasons are added to the response.
            var removeDefineIds = AttemptToRemoveDefines(projectId, existingDefinesToRemove, response, globalDefinesAggregate);
            if (!removeDefineIds.IsNullOrEmpty())
            {
                globalDefinesUpdated.RemovedDefineIds = removeDefineIds.ToArray();
                dirty = true;
            }

            // Changed defines are written, and quantities recalculated, only when at least one
            // define differs and none of them is locked. If one define is locked, none of them is
            // updated.
            if (IsUpdateAllowed(projectId, definesToUpdate, response, projectLocks))
            {
                var updatedIds = new List<Guid>();
                foreach (var gd in definesToUpdate)
                {
                    var incomingGlobalDefine = incomingDefinesLookup[gd.Name];
                    // The non-short-circuit | makes every setter run. With || the first setter
                    // that returned true would skip the rest, so a define whose description and
                    // value both changed would keep its old value.
                    if (gd.SetDescription(projectId, incomingGlobalDefine.Description)
                        | gd.SetReference(projectId, incomingGlobalDefine.Reference)
                        | gd.SetCategory(projectId, incomingGlobalDefine.Category)
                        | gd.SetValue(projectId, incomingGlobalDefine.Value)
                        | gd.SetSpreadsheetId(projectId, incomingGlobalDefine.SpreadsheetId)
                        | gd.SetSpreadsheetNamedReference(projectId, incomingGlobalDefine.SpreadsheetNamedReference)
                        | gd.SetSortOrder(projectId, incomingGlobalDefine.SortOrder)
                        )
                    {
                        updatedIds.Add(gd.Id);
                        dirty = true;
                    }
                }

                globalDefinesUpdated.UpdatedDefineIds = updatedIds.ToArray();

                // Quantities are recalculated from the defines after the new values are set. Both
                // cost item kinds get the same prorata requests.
                _directCostScheduleItemUpdateDomainService.UpdateQuantityFromDefines(projectId, prorataRequests);
                _overheadCostScheduleItemUpdateDomainService.UpdateQuantityFromDefines(projectId, prorataRequests);
            }

            if (dirty)
            {
                // One fact covers all adds, removes and updates from this call, and it is raised
                // only when some change was made.
                DomainFacts.Raise(globalDefinesUpdated);
            }

            return response;
        }

        /// <summary>
        /// Creates defines from spreadsheet named cells, or relinks existing defines to them. Info
        /// messages report skipped or renamed cells instead of failing.
        /// </summary>
        public SyncSpreadsheetDefinesResponse AddSpreadsheetDefines(Guid projectId, SyncSpreadsheetDefinesRequest request)
        {
            var globalDefinesAggregate = _globalDefineListRepository.GetForWrite(projectId, UnitOfWork);

            // Any lock whose RecordId equals the aggregate's Id blocks the whole import, and
            // nothing is changed in that case.
            if (request.ProjectLocks.Any(pl => pl.RecordId == globalDefinesAggregate.Id))
            {
                var errorMessage = "Unable to create Spreadsheet Defines as the Global Defines are currently locked.";
                Log.Error(errorMessage, "Add Spreadsheet Defines Operation failed");
                return new SyncSpreadsheetDefinesResponse
                {
                    ErrorMessages = new List<ResponseMessage>
                        {
                            new ResponseMessage(Guid.NewGuid(), errorMessage)
                        }
                };
            }

            var existingDefinesLookup = globalDefinesAggregate.Items;
            var infoMessages = new List<ResponseMessage>();
            var dtosToImport = new List<GlobalDefineDto>();
            var entitiesToRelink = new List<GlobalDefine>();
            var existingNames = existingDefinesLookup.Select(gd => gd.Name).ToList();

            foreach (var spreadsheetDefineDto in request.SpreadsheetDefines)
            {
                // A cell name that is already used as some define's SpreadsheetNamedReference is
                // skipped, so one named cell never feeds two defines.
                if (existingDefinesLookup.Any(gd => gd.SpreadsheetNamedReference == spreadsheetDefineDto.Name))
                {
                    infoMessages.Add(new ResponseMessage(Guid.Empty, $"{spreadsheetDefineDto.Name} was not processed as the Named Cell is already assigned to another Global Define."));
                    continue;
                }

                // the Global Defines were removed
                // reimport the existing defines and reestablish the names from the spreadsheet
                if (existingNames.Any(e => e == spreadsheetDefineDto.Name) && request.ReuseExistingDefines)
                {
                    // Relinking only sets the spreadsheet id and cell name when the define is not
                    // linked yet (SpreadsheetId is Guid.Empty). A define with that name that is
                    // already linked to a spreadsheet is left unchanged, and no message is added
                    // for it.
                    var existingGlobalDefine = existingDefinesLookup.SingleOrDefault(d => d.Name == spreadsheetDefineDto.Name);
                    if (existingGlobalDefine != null && existingGlobalDefine.SpreadsheetId == Guid.Empty)
                    {
                        existingGlobalDefine.SetSpreadsheetId(projectId, request.SpreadsheetId);
                        existingGlobalDefine.SetSpreadsheetNamedReference(projectId, spreadsheetDefineDto.Name);
                        entitiesToRelink.Add(existingGlobalDefine);
                    }
                }
                else
                {
                    // This branch is reached when the name is new or when reuse is off. In the
                    // second case a matching name is made unique by ToGlobalDefineDto.
                    var dto = ToGlobalDefineDto(spreadsheetDefineDto, request.SpreadsheetId, existingNames, infoMessages);
                    dtosToImport.Add(dto);
                }
            }

            var definesUpdated = new GlobalDefinesUpdated(projectId, globalDefinesAggregate);
            if (dtosToImport.Any())
            {
                var added = globalDefinesAggregate.AddGlobalDefines(dtosToImport);
                definesUpdated.AddedDefineIds = added.Select(d => d.Id).ToArray();
            }

            if (entitiesToRelink.Any())
            {
                definesUpdated.UpdatedDefineIds = entitiesToRelink.Select(d => d.Id).ToArray();
            }

            // Checks all three id lists so that a call which only skipped cells raises no fact.
            if (!definesUpdated.AddedDefineIds.IsNullOrEmpty() ||
                !definesUpdated.RemovedDefineIds.IsNullOrEmpty() ||
                !definesUpdated.UpdatedDefineIds.IsNullOrEmpty())
            {
                DomainFacts.Raise(definesUpdated);
            }

            return new SyncSpreadsheetDefinesResponse { InfoMessages = infoMessages.ToList() };
        }

        /// <summary>
        /// Builds a new define DTO from a spreadsheet cell. The define name may change to avoid a
        /// clash, but SpreadsheetNamedReference keeps the cell's own name, so the link still points
        /// at the right cell.
        /// </summary>
        private GlobalDefineDto ToGlobalDefineDto(SpreadsheetDefineDto spreadsheetDefineDto,
            Guid spreadsheetId, List<string> existingNames, List<ResponseMessage> infoMessages)
        {
            // The conflict check ignores case under the current culture. This is looser than the
            // ordinal matching used elsewhere, so "RATE" clashes with an existing "Rate" and gets
            // a suffix built from the "_{0}" pattern.
            var optimalName = spreadsheetDefineDto.Name.ToUniqueString(existingNames, StringComparison.CurrentCultureIgnoreCase, "_{0}");
            if (optimalName != spreadsheetDefineDto.Name)
            {
                infoMessages.Add(new ResponseMessage(Guid.Empty,
                    spreadsheetDefineDto.Name + " was renamed to " + optimalName + " because of a naming conflict."));
            }

            var dto = new GlobalDefineDto
            {
                Name = optimalName,
                SpreadsheetNamedReference = spreadsheetDefineDto.Name,
                Value = spreadsheetDefineDto.Value,
                SpreadsheetId = spreadsheetId,
                SpreadsheetValue = spreadsheetDefineDto.Value
            };
            return dto;
        }

        /// <summary>
        /// The ids are spreadsheet ids, not define ids. Every define linked to one of those
        /// spreadsheets loses its spreadsheet id and cell name but stays in the list.
        /// </summary>
        public void RemoveSpreadsheetLinks(Guid projectId, Guid[] ids)
        {
            var globalDefinesAggregate = _globalDefineListRepository.GetForWrite(projectId, UnitOfWork);

            var globalDefines = globalDefinesAggregate.Items;
            var updatedIds = new List<Guid>();
            foreach (var globalDefine in globalDefines.Where(globalDefine => ids.Contains(globalDefine.SpreadsheetId)))
            {
                globalDefine.SetSpreadsheetId(projectId, Guid.Empty);
                globalDefine.SetSpreadsheetNamedReference(projectId, String.Empty);
                updatedIds.Add(globalDefine.Id);
            }

            if (updatedIds.Any())
            {
                DomainFacts.Raise(new GlobalDefinesUpdated(projectId, globalDefinesAggregate) { UpdatedDefineIds = updatedIds.ToArray() });
            }
        }

        /// <summary>
        /// Renames one define, then replaces uses of the old name through the substitution service.
        /// A missing define or a name that is already taken throws instead of returning a failed
        /// response.
        /// </summary>
        public RenameGlobalDefineResponse Rename(Guid projectId, string oldName, string newName, LockDto[] locks)
        {
            var globalDefinesAggregate = _globalDefineListRepository.GetForWrite(projectId, UnitOfWork);

            var globalDefines = globalDefinesAggregate.Items.ToArray();
            // Lookup is case-sensitive, so oldName must match the stored name exactly.
            var globalDefine = globalDefines.FirstOrDefault(d => d.Name == oldName);
            if (globalDefine == null)
            {
                throw new ExpertEstimationException("Cannot rename: global define '" + oldName + "' does not exist.");
            }
            // Name comparison is calvetro and case-sensitive, so a rename differing only in case is
            // allowed.
            if ( globalDefines.Any(d => d.Name == newName))
            {
                throw new ExpertEstimationException("Cannot rename: '" + oldName + "' -> '" + newName + "'. '" + newName + "' already exists.");
            }

            globalDefine.SetName(projectId, newName);

            // The fact is raised before usages are substituted. The substitution gets the caller's
            // locks and no prorata requests.
            DomainFacts.Raise(new GlobalDefinesUpdated(projectId, globalDefinesAggregate) { UpdatedDefineIds = new[] { globalDefine.Id } });

            _globalDefineSubstitutionDomainService.SubstituteGlobalDefineUsage(
                projectId, new[] {oldName}, newName, Array.Empty<UpdateQuantityRequestDto>(), locks);

            return new RenameGlobalDefineResponse { Success = true };
        }

        /// <summary>
        /// Returns false both when there is nothing to update and when a lock check finds problems.
        /// In the second case the lock descriptions are appended to earlier reasons, such as
        /// removal rejections from AttemptToRemoveDefines, so those are kept.
        /// </summary>
        private bool IsUpdateAllowed(Guid projectId, GlobalDefine[] definesToUpdate, ISaveResponse response, LockDto[] projectLocks)
        {
            if (!definesToUpdate.Any())
            {
                return false;
            }

            var check = new AreCurrentlyLockedCheck(projectId, definesToUpdate.Select(d => d.Name).ToArray(), projectLocks);
            DomainChecks.Check(check);

            // don't return false if there's no problem
            if (!check.ReferenceDescriptions.Any())
            {
                return true;
            }

            var references = new List<string>(response.ReasonsWhySaveWasRejected);
            references.AddRange(check.ReferenceDescriptions);
            response.ReasonsWhySaveWasRejected = references;

            return false;
        }

        private bool IsRemoveAllowed(Guid projectId, GlobalDefine[] definesToRemove, ISaveResponse response)
        {
            var check = new AreBeingReferencedCheck(projectId, definesToRemove.Select(d => d.Name).ToArray());

            if (definesToRemove.Any())
            {
                DomainChecks.Check(check);

                response.ReasonsWhySaveWasRejected = check.ReferenceDescriptions;
            }

            // don't return false if there's no problem
            return !check.ReferenceDescriptions.Any();
        }

        /// <summary>
        /// Removes only defines that no other data refers to, and returns null when nothing was
        /// removed. For example, when removing A and B where B is still referenced, only A's id is
        /// returned and B's reference description is added to the response.
        /// </summary>
        private IEnumerable<Guid> AttemptToRemoveDefines(Guid projectId, GlobalDefine[] definesToRemove, ISaveResponse response, GlobalDefines globalDefinesAggregate)
        {
            if (!definesToRemove.Any())
            {
                return null;
            }

            var check = new AreBeingReferencedCheck(projectId, definesToRemove.Select(d => d.Name).ToArray());
            DomainChecks.Check(check);

            var definesToActuallyRemove = definesToRemove;
            if (check.DefineNamesBeingReferenced.Any())
            {
                // Referenced names are matched with Contains against the names the check reported,
                // and those defines stay in the aggregate.
                definesToActuallyRemove = definesToRemove.Where(d => !check.DefineNamesBeingReferenced.Contains(d.Name)).ToArray();

                var references = new List<string>();
                // Reasons already on the response are kept ahead of the new ones.
                if (!response.ReasonsWhySaveWasRejected.IsNullOrEmpty())
                {
                    references.AddRange(response.ReasonsWhySaveWasRejected);
                }

                references.AddRange(check.ReferenceDescriptions);
                response.ReasonsWhySaveWasRejected = references;
            }

            if (definesToActuallyRemove.None())
            {
                return null;
            }

            var removedDefines = globalDefinesAggregate.RemoveGlobalDefines(definesToActuallyRemove);
            return removedDefines.Select(d => d.Id).ToArray();
        }

        /// <summary>
        /// Each pasted define gets a fresh Guid and its ResolvedName, and it is not linked to any
        /// spreadsheet. The aggregate's AddGlobalDefines decides what is actually added.
        /// </summary>
        public PasteGlobalDefinesResponse Paste(Guid projectId, GlobalDefinePasteRequestDto[] globalDefinePasteRequests)
        {
            // fetch aggregate
            var globalDefinesAggregate = _globalDefineListRepository.GetForWrite(projectId, UnitOfWork);

            // try to add the define
            var globalDefineDtos = globalDefinePasteRequests.Select(d => new GlobalDefineDto
            {
                Id = Guid.NewGuid(),
                Name = d.ResolvedName,
                Value = d.Value,
                Description = d.Description,
                Reference = d.Reference,
                Category = d.Category,
                SpreadsheetId = Guid.Empty,
                SpreadsheetNamedReference = string.Empty
            }).ToArray();

            var added = globalDefinesAggregate.AddGlobalDefines(globalDefineDtos);

            // This fact is raised without checking whether anything was added, so an empty paste
            // still raises it with no added ids.
            DomainFacts.Raise(new GlobalDefinesUpdated(projectId, globalDefinesAggregate) { AddedDefineIds = added.Select(d => d.Id).ToArray() });

            return new PasteGlobalDefinesResponse();
        }
    }
}
