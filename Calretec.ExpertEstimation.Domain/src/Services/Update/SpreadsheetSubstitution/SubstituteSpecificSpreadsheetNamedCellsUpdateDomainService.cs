/*
 * Repoints chosen spreadsheet links in a project at a different spreadsheet attachment. It covers
 * global defines, base resource base and sell rate cells, group resource managed defines, managed
 * defines on direct, overhead, quotation comparison, matrix template and subcontractor comparison
 * cost estimates, and resource calculation templates. The public entry point first checks that the
 * new spreadsheet is one of the project's attachments, then runs one pass per area, each loading
 * its aggregate for write with the shared unit of work. Each pass walks its request list, finds
 * the target by id and the define by name, and refuses locked records by looking their ids up in
 * the request's lock list. A pass throws on the first missing or locked item, and any items
 * handled before that point have already been changed on the loaded aggregates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.GlobalDefineFacts;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;
using CostEstimates_ICostEstimate = Calretec.ExpertEstimation.Interfaces.CostEstimates.ICostEstimateDomainModel;
using CostEstimate_IManagedDefine = Calretec.ExpertEstimation.Interfaces.CostEstimate.IManagedDefineDomainModel;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.Exceptions.Matrices;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetSubstitution
{
    /// <summary>
    /// Domain service behind ISubstituteSpecificSpreadsheetNamedCellsUpdateDomainService that
    /// changes only the elements named in a request, not every use of a spreadsheet; failures are
    /// reported by exception rather than by the boolean flags in the response.
    /// </summary>
    public class SubstituteSpecificSpreadsheetNamedCellsUpdateDomainService : DomainService, ISubstituteSpecificSpreadsheetNamedCellsUpdateDomainService
    {
        private readonly IProjectAttachmentRepository _projectAttachmentRepository;
        private readonly IGlobalDefineListRepository _globalDefineListRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IDirectCostEstimateAggregateRepository _directCostEstimateAggregateRepository;
        private readonly IOverheadCostEstimateAggregateRepository _overheadCostEstimateAggregateRepository;
        private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;
        private readonly IMatricesRepository _matricesRepository;
        private readonly IResourceCalculationTemplatesRepository _resourceCalculationTemplatesRepository;
        /// <summary>
        /// Passed to every GetForWrite call below, so all aggregates changed by one substitution
        /// are loaded against the same unit of work.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Only stores the injected dependencies; no argument is checked here.
        /// </summary>
        public SubstituteSpecificSpreadsheetNamedCellsUpdateDomainService(IProjectAttachmentRepository projectAttachmentRepository,
            IGlobalDefineListRepository globalDefineListRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            IDirectCostEstimateAggregateRepository directCostEstimateAggregateRepository,
            IOverheadCostEstimateAggregateRepository overheadCostEstimateAggregateRepository,
            IQuotationComparisonControllerService quotationComparisonControllerService,
            ISubcontractorComparisonRepository subcontractorComparisonRepository,
            IMatricesRepository matricesRepository,
            IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository,
            IUnitOfWork unitOfWork)
        {
            _projectAttachmentRepository = projectAttachmentRepository;
            _globalDefineListRepository = globalDefineListRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _directCostEstimateAggregateRepository = directCostEstimateAggregateRepository;
            _overheadCostEstimateAggregateRepository = overheadCostEstimateAggregateRepository;
            _quotationComparisonControllerService = quotationComparisonControllerService;
            _subcontractorComparisonRepository = subcontractorComparisonRepository;
            _matricesRepository = matricesRepository;
            _resourceCalculationTemplatesRepository = resourceCalculationTemplatesRepository;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// The request lists are not checked for null here, and apart from global defines no pass
        /// guards against a null list, so callers must send empty lists for areas they do not want
        /// touched. If any pass throws, no response is built, but passes that ran earlier have
        /// already changed their aggregates.
        /// </summary>
        public SubstituteSpreadsheetResponse SubstituteSpreadsheetOnSpecificElements(RequestBase<SubstituteSpreadsheetsForSpecificElementsRequest> request)
        {
            var projectId = request.CurrentContext.ProjectId;
            var locks = request.Request.ProjectLocks;
            var newSpreadsheetName = request.Request.NewSpreadsheetName;
            var newSpreadsheetId = request.Request.NewSpreadsheetId;
            // Only the id is checked against the project's attachments; NewSpreadsheetName is
            // taken as given and is used only when building resource rate cells.
            if((_projectAttachmentRepository.GetForRead(projectId, false).Items.FirstOrDefault(i => i.Id == newSpreadsheetId)).IsNull())
            {
                throw new ExpertEstimationException("Spreadsheet substitution failed because the new Spreadsheet was not found");
            }

            // Object initializer members run in written order: resources, global defines, cost
            // estimate managed defines, then calculation templates, so a throw in a later pass
            // leaves the earlier ones applied.
            return new SubstituteSpreadsheetResponse
            {
                SubstitutedOnResources = SubstituteOnSpecificResources(projectId, request.Request.BaseResourceBaseRateElements, request.Request.BaseResourceSellRateElements, request.Request.GroupResourceElements, newSpreadsheetId, newSpreadsheetName, locks),
                SubstitutedOnGlobalDefines = SubstituteOnSpecificGlobalDefines(projectId, request.Request.GlobalDefineElements, newSpreadsheetId, locks),
                SubstitutedOnCostEstimateManagedDefines = SubstituteOnSpecificManagedDefines(request),
                SubstitutedOnCalculationTemplateManagedDefines = SubstituteOnSpecificCalculationTemplates(request.CurrentContext.ProjectId, request.Request.ResourceCalculationSheetElements, request.Request.ProjectLocks, request.Request.NewSpreadsheetId)
            };
        }

        /// <summary>
        /// Returns true at once for a null or empty list, without loading the global define list.
        /// Otherwise the whole list is refused if its single LockId is in the lock list, and the
        /// result is true only when every requested define reported a change.
        /// </summary>
        private bool SubstituteOnSpecificGlobalDefines(Guid projectId, List<GlobalDefineElement> globalDefinesToUpdate, Guid newSpreadsheetId, List<LockDto> projectLocks)
        {
            if(globalDefinesToUpdate.IsNullOrEmpty())
            {
                return true;
            }

            var globalDefines = _globalDefineListRepository.GetForWrite(projectId, _unitOfWork);
            if(projectLocks.Any(pl => pl.RecordId == globalDefines.LockId))
            {
                throw new ExpertEstimationException($"Can't substitute on Global Define Elements as Global Defines are currently locked");
            }
            // The fact is built before the loop, but the changed ids are attached after it, so it
            // carries only ids whose SetSpreadsheetId returned true.
            var @event = new GlobalDefinesUpdated(projectId, globalDefines);
            var updateDefineIds = new List<Guid>();
            foreach (var gde in globalDefinesToUpdate)
            {
                // Defines are matched by calvetro name. If two defines share a name, only the first
                // one is changed. An unknown name throws, but any defines earlier in the request
                // have already been changed by then.
                var gd = globalDefines.Items.FirstOrDefault(i => i.Name == gde.GlobalDefineName);
                if(gd == null)
                {
                    throw new ExpertEstimationException($"No Global Define named {gde.GlobalDefineName} exists");
                }
                // SetSpreadsheetId's result decides whether the define counts as updated; a define
                // for which it returns false is still matched, but it lowers the count used for
                // the return value.
                if(gd.SetSpreadsheetId(projectId, newSpreadsheetId))
                {
                    updateDefineIds.Add(gd.Id);
                }
            }
            @event.UpdatedDefineIds = updateDefineIds.ToArray();
            // No GlobalDefinesUpdated fact is raised when nothing changed.
            if(@event.UpdatedDefineIds.Any())
            {
                DomainFacts.Raise(@event);
            }
            // Example: three requested names, with SetSpreadsheetId returning true for two of
            // them, gives an array length of 2 against a count of 3, so the global define flag in
            // the response is false.
            return @event.UpdatedDefineIds.Length == globalDefinesToUpdate.Count();
        }

        /// <summary>
        /// Loads the resource schedule even when all three lists are empty. Base rates, then sell
        /// rates, then group resources are processed in that order. The method returns true or
        /// throws, so its flag is never false.
        /// </summary>
        private bool SubstituteOnSpecificResources(Guid projectId, List<BaseResourceBaseRateElement> baseResourceBaseRatesToUpdate, List<BaseResourceSellRateElement> baseResourceSellRatesToUpdate, List<GroupResourceElement> groupResourcesToUpdate, Guid newSpreadsheetId, string newSpreadsheetName, List<LockDto> projectLocks)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForWrite(projectId, _unitOfWork);
            // Materialized once so that each request element searches the same arrays instead of
            // re-enumerating the schedule.
            var baseResources = resourceSchedule.GetResourcesOfType<IUpdatableBaseResource>().ToArray();
            var groupResources = resourceSchedule.GetResourcesOfType<IUpdatableGroupResource>().ToArray();

            //Base Rates
            foreach (var br in baseResourceBaseRatesToUpdate)
            {
                var resource = baseResources.FirstOrDefault(i => i.Id == br.ResourceId);
                // The not-found check comes before the lock check, so an unknown id is reported
                // even when locks are present.
                if (resource == null)
                {
                    throw new ExpertEstimationException($"Base Resource with Id {br.ResourceId} was not found");
                }
                // Locks are matched on the resource's own id; the same test is repeated for sell
                // rates and group resources.
                if(projectLocks.Any(l => l.RecordId == resource.Id))
                {
                    throw new ExpertEstimationException($"Substitute Spreadsheets failed as Base Resource: {resource.Name} was locked");
                }

                // Keeps the NameCell of the current base rate identifier and swaps only the
                // spreadsheet id and name, so the rate keeps pointing at the same named cell, now
                // in the new spreadsheet.
                var baseRateCell = new ExcelCellIdentifier(newSpreadsheetId, newSpreadsheetName, resource.BaseRateExcelCellIdentifier.NameCell);
                resource.SetBaseRateExcelCellIdentifier(projectId, baseRateCell);
                // One ShardChanged fact is raised per request element, so a resource listed under
                // both base and sell rates raises two.
                DomainFacts.Raise(new ShardChanged(resource));
            }

            //Sell Rates
            foreach (var br in baseResourceSellRatesToUpdate)
            {
                var resource = baseResources.FirstOrDefault(i => i.Id == br.ResourceId);
                if (resource == null)
                {
                    throw new ExpertEstimationException($"Base Resource with Id {br.ResourceId} was not found");
                }
                if (projectLocks.Any(l => l.RecordId == resource.Id))
                {
                    throw new ExpertEstimationException($"Substitute Spreadsheets failed as Base Resource: {resource.Name} was locked");
                }

                // Same rebuild as for base rates, but it starts from the sell rate identifier's
                // NameCell.
                var sellRateCell = new ExcelCellIdentifier(newSpreadsheetId, newSpreadsheetName, resource.SellRateExcelCellIdentifier.NameCell);
                resource.SetSellRateExcelCellIdentifier(projectId, sellRateCell);
                DomainFacts.Raise(new ShardChanged(resource));
            }

            foreach (var gr in groupResourcesToUpdate)
            {
                var resource = groupResources.FirstOrDefault(i => i.Id == gr.ResourceId);
                if (resource == null)
                {
                    throw new ExpertEstimationException($"Group Resource with Id {gr.ResourceId} was not found");
                }
                if (projectLocks.Any(l => l.RecordId == resource.Id))
                {
                    throw new ExpertEstimationException($"Substitute Spreadsheets failed as Group Resource: {resource.Name} was locked");
                }
                // Managed defines are copied to DTOs, one DTO is edited, and the whole array is
                // written back through UpdateManagedDefines. Unlike the rate cells, only the
                // spreadsheet id changes; no spreadsheet name is set.
                var defines = resource.CostEstimate.ManagedDefines.Defines.Select(ManagedDefineTranslation.ToDto).ToArray();
                // The first define whose name matches is the one repointed.
                var define = defines.FirstOrDefault(m => m.Name == gr.ManagedDefineName);
                if (define == null)
                {
                    throw new ExpertEstimationException($"Group Resource {resource.Name} does not contain a Managed Define named {gr.ManagedDefineName}");
                }
                define.SpreadsheetId = newSpreadsheetId;
                resource.CostEstimate.ManagedDefines.UpdateManagedDefines(defines);
                DomainFacts.Raise(new ShardChanged(resource));
            }

            return true;
        }

        /// <summary>
        /// Each sub-pass result is stored before the &amp;&amp; combination, so all five passes run
        /// even if one returned false. They run in order: direct, overhead, quotation, matrix, then
        /// subcontractor. A throw in any of them stops the rest.
        /// </summary>
        private bool SubstituteOnSpecificManagedDefines(RequestBase<SubstituteSpreadsheetsForSpecificElementsRequest> request)
        {
            var directCosts = SubstituteOnSpecificDirectCosts(request.CurrentContext.ProjectId, request.Request.DirectCostItemElements, request.Request.ProjectLocks, request.Request.NewSpreadsheetId);
            var overheadCosts = SubstituteOnSpecificOverheadCosts(request.CurrentContext.ProjectId, request.Request.OverheadCostItemElements, request.Request.ProjectLocks, request.Request.NewSpreadsheetId);
            var quotationCostEstimates = SubstituteOnSpecificQuotationManagedDefines(request.CurrentContext.ProjectId, request.Request.QuotationComparisonCostEstimateElements, request.Request.ProjectLocks, request.Request.NewSpreadsheetId);
            var matrixCostEstimates = SubstituteOnSpecificMatrixItemManagedDefines(request.CurrentContext.ProjectId, request.Request.MatrixItemTemplateElements, request.Request.ProjectLocks, request.Request.NewSpreadsheetId);
            var subcontractorComparisons = SubstituteOnSpecificSubcontractorComparisonManagedDefines(request.CurrentContext.ProjectId, request.Request.SubcontractorIndependentCostEstimateElements, request.Request.SubcontractorItemCostEstimateElements, request.Request.ProjectLocks, request.Request.NewSpreadsheetId);
            return directCosts && overheadCosts && quotationCostEstimates && matrixCostEstimates && subcontractorComparisons;
        }

        /// <summary>
        /// Loads the direct cost aggregate even for an empty list. Each element is refused if its
        /// cost estimate id is locked, and is reported missing if that id is not in ItemsById. It
        /// then goes to the SubstituteOnSpecificCostEstimateManagedDefines overload that matches
        /// the stored item's type.
        /// </summary>
        private bool SubstituteOnSpecificDirectCosts(Guid projectId, List<DirectCostItemElement> directCosts, List<LockDto> projectLocks, Guid newSpreadsheetId)
        {
            var directCostEstimateAggregate = _directCostEstimateAggregateRepository.GetForWrite(projectId, _unitOfWork);
            foreach (var element in directCosts)
            {
                if (projectLocks.Any(pl => pl.RecordId == element.CostEstimateId))
                {
                    throw new ExpertEstimationException($"Can not Substitute Spreadsheet on all Direct Cost Estimate Managed Defines as one or more of them are locked. Operation cancelled");
                }
                if (!directCostEstimateAggregate.ItemsById.TryGetValue(element.CostEstimateId, out var directCostEstimate))
                {
                    throw new ExpertEstimationException($"Cost Estimate with Id {element.CostEstimateId} was not found");
                }
                SubstituteOnSpecificCostEstimateManagedDefines(directCostEstimate, element.ManagedDefineName, newSpreadsheetId, projectLocks);
            }
            return true;
        }

        /// <summary>
        /// Same flow as the direct cost pass, applied to the overhead cost aggregate.
        /// </summary>
        private bool SubstituteOnSpecificOverheadCosts(Guid projectId, List<OverheadCostItemElement> overheadCosts, List<LockDto> projectLocks, Guid newSpreadsheetId)
        {
            var overheadCostEstimateAggregate = _overheadCostEstimateAggregateRepository.GetForWrite(projectId, _unitOfWork);
            foreach (var element in overheadCosts)
            {
                if (projectLocks.Any(pl => pl.RecordId == element.CostEstimateId))
                {
                    throw new ExpertEstimationException($"Can not Substitute Spreadsheet on all Overhead Cost Estimate Managed Defines as one or more of them are locked. Operation cancelled");
                }
                if (!overheadCostEstimateAggregate.ItemsById.TryGetValue(element.CostEstimateId, out var overheadCostEstimate))
                {
                    throw new ExpertEstimationException($"Cost Estimate with Id {element.CostEstimateId} was not found");
                }
                SubstituteOnSpecificCostEstimateManagedDefines(overheadCostEstimate, element.ManagedDefineName, newSpreadsheetId, projectLocks);
            }
            return true;
        }

        /// <summary>
        /// The IUpdatableCostEstimate path requires the concrete CostEstimate type, because it
        /// works through ce.ManagedDefines. It uses the copy-to-DTO, edit and write-back-all
        /// approach, and it raises ShardChanged for the cost estimate.
        /// </summary>
        private void SubstituteOnSpecificCostEstimateManagedDefines(IUpdatableCostEstimate costEstimate, string managedDefineName, Guid newSpreadsheetId, List<LockDto> projectLocks)
        {
            if(!(costEstimate is CostEstimate ce))
            {
                throw new ExpertEstimationException("Unable to Substitute Spreadsheet as IUpdatableCostEstimate was not of type CostEstimate");
            }
            // The cost estimate's own id is checked against the locks here as well, even if the
            // caller has already checked a parent record.
            if (projectLocks.Any(pl => pl.RecordId == costEstimate.Id))
            {
                throw new ExpertEstimationException($"Substitute Spreadsheets failed as Cost Estimate: {costEstimate.Id} was locked");
            }
            var allDefines = ce.ManagedDefines.Defines.Select(ManagedDefineTranslation.ToDto).ToArray();
            // Only the first define with this name is changed; a name that is not found throws
            // ExpertEstimationException.
            var allDefinesDefine = allDefines.FirstOrDefault(i => i.Name == managedDefineName);
            if (allDefinesDefine == null)
            {
                throw new ExpertEstimationException($"Can not Substitute Spreadsheet on all Cost Estimate Managed Defines as one or more of them are locked. Operation cancelled");
            }
            allDefinesDefine.SpreadsheetId = newSpreadsheetId;
            ce.ManagedDefines.UpdateManagedDefines(allDefines);
            DomainFacts.Raise(new ShardChanged(ce));
        }
        /// <summary>
        /// The ICostEstimateDomainModel path edits the matched define in place with
        /// UpdateSpreadsheetId, with no DTO round trip, and raises no ShardChanged fact.
        /// </summary>
        private void SubstituteOnSpecificCostEstimateManagedDefines(CostEstimates_ICostEstimate costEstimate, string managedDefineName, Guid newSpreadsheetId, List<LockDto> projectLocks)
        {
            if (projectLocks.Any(pl => pl.RecordId == costEstimate.Id))
            {
                throw new ExpertEstimationException($"Substitute Spreadsheets failed as Cost Estimate: {costEstimate.Id} was locked");
            }
            // Matches on the first define with this calvetro name.
            var allDefinesDefine = costEstimate.ManagedDefines.Defines.FirstOrDefault(i => i.Name == managedDefineName);
            if (allDefinesDefine == null)
            {
                throw new ExpertEstimationException($"Can not Substitute Spreadsheet on all Cost Estimate Managed Defines as one or more of them are locked. Operation cancelled");
            }
            allDefinesDefine.UpdateSpreadsheetId(newSpreadsheetId);
        }

        /// <summary>
        /// Each element names a quotation comparison and a quoter in it. The quoter must exist
        /// before the comparison's lock is checked. The change is made on the quoter's
        /// IndependentCostEstimate, which the helper also checks for a lock on its own id.
        /// </summary>
        private bool SubstituteOnSpecificQuotationManagedDefines(Guid projectId, List<QuotationComparisonCostEstimateElement> quotationElements, List<LockDto> projectLocks, Guid newSpreadsheetId)
        {
            var quotationComparisonAggregates = _quotationComparisonControllerService.GetForWrite(projectId, _unitOfWork);
            foreach (var element in quotationElements)
            {
                var comparison = quotationComparisonAggregates.TryGetQuotationComparison(element.QuotationComparisonId);
                var quoter = comparison.QuoterList.Quoters.FirstOrDefault(i => i.Id == element.QuoterId);
                if (quoter == null)
                {
                    // A missing quoter raises the specific
                    // QuotationComparisonQuoterNotFoundException, not the general exception, and
                    // carries the comparison's name.
                    throw new QuotationComparisonQuoterNotFoundException(element.QuoterId, comparison.Name);
                }
                if (projectLocks.Any(pl => pl.RecordId == comparison.Id))
                {
                    throw new ExpertEstimationException($"Substitute Spreadsheets failed as Quotation Comparison: {comparison.Name} was locked");
                }
                SubstituteOnSpecificCostEstimateManagedDefines(quoter.IndependentCostEstimate, element.ManagedDefineName, newSpreadsheetId, projectLocks);
            }
            return true;
        }

        /// <summary>
        /// Handles two lists against one subcontractor comparison aggregate: subcontractor
        /// independent cost estimates first, then per-item cost estimates. Define changes go
        /// through the DTO write-back, but no domain fact is raised here. The method returns true
        /// or throws.
        /// </summary>
        private bool SubstituteOnSpecificSubcontractorComparisonManagedDefines(Guid projectId, List<SubcontractorIndependentCostEstimateElement> subcontractorIndependentCostEstimateElements, List<SubcontractorItemCostEstimateElement> subcontractorItemCostEstimateElements, List<LockDto> projectLocks, Guid newSpreadsheetId)
        {
            var subcontractorComparisonAggregate = _subcontractorComparisonRepository.GetForWrite(projectId, _unitOfWork);
            //Independent CostEstimates
            foreach (var element in subcontractorIndependentCostEstimateElements)
            {
                // The comparison is found by searching for the first one that contains the
                // subcontractor id, because the element carries no comparison id.
                var comparison = subcontractorComparisonAggregate.Comparisons.FirstOrDefault(sc => sc.Subcontractors.Any(s => s.Id == element.SubcontractorId));
                var subcontractor = comparison?.Subcontractors.FirstOrDefault(s => s.Id == element.SubcontractorId);
                var defines = subcontractor?.CostEstimate.ManagedDefines.Defines.Select(ManagedDefineTranslation.ToDto).ToArray();
                var define = defines?.FirstOrDefault(i => i.Name == element.ManagedDefineName);
                // The null-conditional chain merges a missing comparison, subcontractor or define
                // name into this single exception.
                if (comparison == null || subcontractor == null || defines == null || define == null)
                {
                    throw new ExpertEstimationException($"Substitute Spreadsheet could not be completed on Subcontractor Comparison Independent Cost Estimates as requested elements were not found");
                }
                // Locks on either the subcontractor or its cost estimate block the change.
                if(projectLocks.Any(pl => pl.RecordId == subcontractor.Id || pl.RecordId == subcontractor.CostEstimate.Id))
                {
                    throw new ExpertEstimationException($"Substitute Spreadsheets failed as Subcontractor Comparison: {comparison.Name} was locked");
                }
                define.SpreadsheetId = newSpreadsheetId;
                subcontractor.CostEstimate.ManagedDefines.UpdateManagedDefines(defines);
            }
            //Item Cost Estimates
            foreach (var element in subcontractorItemCostEstimateElements)
            {
                var comparison = subcontractorComparisonAggregate.Comparisons.FirstOrDefault(sc => sc.Subcontractors.Any(s => s.Id == element.SubcontractorId));
                var subcontractor = comparison?.Subcontractors.FirstOrDefault(s => s.Id == element.SubcontractorId);
                var item = subcontractor?.Items.FirstOrDefault(i => i.SubcontractorComparisonItemId == element.SubcontractorComparisonItemId);
                var defines = item?.CostEstimate.ManagedDefines.Defines.Select(ManagedDefineTranslation.ToDto).ToArray();
                var define = defines?.FirstOrDefault(i => i.Name == element.ManagedDefineName);
                // As above, but also requires the subcontractor to have an item with the requested
                // SubcontractorComparisonItemId.
                if (comparison == null || subcontractor == null || item == null || defines == null || define == null)
                {
                    throw new ExpertEstimationException($"Substitute Spreadsheet could not be completed on Subcontractor Comparison Item Cost Estimates as requested elements were not found");
                }
                // Item changes are also blocked by the comparison's ItemsLockRecordId, on top of
                // the subcontractor and subcontractor cost estimate ids.
                if (projectLocks.Any(pl => pl.RecordId == subcontractor.Id || pl.RecordId == subcontractor.CostEstimate.Id || pl.RecordId == comparison.ItemsLockRecordId))
                {
                    throw new ExpertEstimationException($"Substitute Spreadsheets failed as Subcontractor Comparison: {comparison.Name} was locked");
                }
                define.SpreadsheetId = newSpreadsheetId;
                item.CostEstimate.ManagedDefines.UpdateManagedDefines(defines);
            }
            return true;
        }

        /// <summary>
        /// For each element, finds the matrix by id, then the template by MatrixTemplateId, then
        /// passes the template's cost estimate to the shared helper, which also checks that cost
        /// estimate's own id against the locks.
        /// </summary>
        public bool SubstituteOnSpecificMatrixItemManagedDefines(Guid projectId, List<MatrixItemTemplateElement> matrixElements, List<LockDto> projectLocks, Guid newSpreadsheetId)
        {
            var matrices = _matricesRepository.GetForWrite(projectId, _unitOfWork);
            foreach (var element in matrixElements)
            {
                if (!matrices.ItemsById.TryGetValue(element.MatrixId, out var matrix))
                {
                    // An unknown matrix id raises MatrixNotFoundException with the project id, not
                    // the general exception.
                    throw new MatrixNotFoundException(projectId, element.MatrixId);
                }
                var matrixTemplate = matrix?.GetTemplate(element.MatrixTemplateId, false);
                var matrixCostEstimate = matrixTemplate?.CostEstimate;
                if (matrixTemplate == null || matrixCostEstimate == null)
                {
                    throw new ExpertEstimationException($"Substitute Spreadsheets could not operate on Matrix Item Cost Estimate Templates as requested elements were missing");
                }
                // The lock is taken from the matrix's cost estimate template list, so one lock
                // there blocks every template of that matrix.
                if (projectLocks.Any(pl => pl.RecordId == matrix.MatrixCostEstimateTemplateList.LockId))
                {
                    throw new ExpertEstimationException($"Substitute Spreadsheets could not operate on Matrix Item Cost Estimate Templates as the requested Template was locked");
                }
                SubstituteOnSpecificCostEstimateManagedDefines(matrixCostEstimate, element.ManagedDefineName, newSpreadsheetId, projectLocks);
            }
            return true;
        }

        /// <summary>
        /// Template is matched by id and define by name, and the lock is checked on the template
        /// id. The full define list is then wrapped in a ManagedDefineListDto and handed to the
        /// calculation sheet. No fact is raised, and the method returns true or throws.
        /// </summary>
        private bool SubstituteOnSpecificCalculationTemplates(Guid projectId, List<ResourceCalculationSheetElement> resourceCalculationSheetElements, List<LockDto> projectLocks, Guid newSpreadsheetId)
        {
            var templates = _resourceCalculationTemplatesRepository.GetForWrite(projectId, _unitOfWork);
            foreach (var element in resourceCalculationSheetElements)
            {
                var template = templates.Items.FirstOrDefault(i => i.Id == element.TemplateId);
                var defines = template?.CalculationSheet.ManagedDefines.Defines.Select(ManagedDefineTranslation.ToDto).ToArray();
                var define = defines?.FirstOrDefault(i => i.Name == element.ManagedDefineName);
                // The not-found check runs before the lock check, so a missing template or define
                // name is reported even when the template is locked.
                if (template == null || defines == null || define == null)
                {
                    throw new ExpertEstimationException($"Substitute Spreadsheet could not be completed on Resource Calculation Templates as requested elements were not found");
                }
                if (projectLocks.Any(pl => pl.RecordId == template.Id))
                {
                    throw new ExpertEstimationException($"Substitute Spreadsheet could not be completed on Resource Calculation Template {template.Name} was locked");
                }
                define.SpreadsheetId = newSpreadsheetId;
                // The whole define list is sent back, not just the edited define, so the
                // calculation sheet receives every define, including those left unchanged.
                template.CalculationSheet.UpdateManagedDefines(new ManagedDefineListDto() { ManagedDefines = defines.ToList() }); 
            }
            return true;
        }
    }
}
