/*
 * Repoints references to a set of old spreadsheet named cells onto one new spreadsheet and named
 * cell across a project's data. SubstituteNamedCells first checks that the new spreadsheet is one
 * of the project's attachments and defines the requested cell. It then runs substitution over
 * global defines, resource rates, group resources, direct and overhead cost estimates, quotation
 * and subcontractor comparisons, matrix templates and resource calculation templates. Each area is
 * loaded through GetForWrite with the shared unit of work, checked against the request's project
 * locks and edited in place. Most managed defines are copied to DTOs, edited and written back as a
 * whole array, and a lock hit or a missing cost estimate aggregate ends the call with an
 * ExpertEstimationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.GlobalDefineFacts;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetSubstitution
{
    public class SubstituteNamedCellsUpdateDomainService :
        DomainService,
        ISubstituteNamedCellsUpdateDomainService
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

        //Non aggregate
        private readonly IProjectAttachmentRepository _attachmentRepository;

        /// <summary>
        /// Passed to every GetForWrite call in this class, so all aggregates edited for one request
        /// are loaded against the same unit of work instance.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public SubstituteNamedCellsUpdateDomainService(IProjectAttachmentRepository projectAttachmentRepository,
                                                       IGlobalDefineListRepository globalDefineListRepository,
                                                       IResourceScheduleRepository resourceScheduleRepository,
                                                       IDirectCostEstimateAggregateRepository directCostEstimateAggregateRepository,
                                                       IOverheadCostEstimateAggregateRepository overheadCostEstimateAggregateRepository,
                                                       IQuotationComparisonControllerService quotationComparisonControllerService,
                                                       ISubcontractorComparisonRepository subcontractorComparisonRepository,
                                                       IMatricesRepository matricesRepository,
                                                       IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository,
                                                       IProjectAttachmentRepository attachmentRepository,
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
            _attachmentRepository = attachmentRepository;

            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Validates the target, then applies the substitution to every area and fails as a whole
        /// if any area reports false. The old references come from
        /// NamedCellsBySpreadsheetIdsToSubstitute, which maps a spreadsheet id to the cell names to
        /// replace. For example, {A: ["Rate"]} with NewSpreadsheetId B and NewNamedCell "Rate"
        /// moves every reference (A, "Rate") to (B, "Rate").
        /// </summary>
        public SubstituteSpreadsheetResponse SubstituteNamedCells(RequestBase<SubstituteNamedCellsRequest> request)
        {
            //1. Get the new spreadsheet that we are going to substitute to
            IProjectAttachment newSpreadsheet = _projectAttachmentRepository.GetForRead(request.CurrentContext.ProjectId).Items.FirstOrDefault(i => i.Id == request.Request.NewSpreadsheetId);

            //Guard
            if (newSpreadsheet == null)
            {
                // Nothing has been loaded for write yet, so failing here leaves every aggregate
                // untouched.
                throw new ExpertEstimationException($"Spreadsheet with Id {request.Request.NewSpreadsheetId} was not found.");
            }

            //2. Establish the cell is valid
            //Get the cell defines
            if (newSpreadsheet.NamedCellDefineList.Items.FirstOrDefault(i => i.Name == request.Request.NewNamedCell) == null)
            {
                // The new cell must be one of the named cells defined on the new spreadsheet.
                // Matching is by calvetro name through ==, so it is case sensitive.
                throw new ExpertEstimationException($"Named Cell: {request.Request.NewNamedCell} was not found on Spreadsheet: {newSpreadsheet.FileName.WithoutFileExtension()}.");
            }


            // Object initializers evaluate in written order, so global defines are processed
            // first, then resources, then the managed-define chain, then calculation templates. A
            // lock exception in a later step leaves earlier in-memory edits on the aggregates
            // already loaded.
            SubstituteSpreadsheetResponse response = new SubstituteSpreadsheetResponse
            {
                SubstitutedOnGlobalDefines = SubstituteOnGlobalDefines(request),
                SubstitutedOnResources = SubstituteOnResources(request),
                SubstitutedOnCostEstimateManagedDefines = SubstituteOnManagedDefines(request),
                SubstitutedOnCalculationTemplateManagedDefines = SubstituteOnResourceCalculationTemplates(request)
            };

            // Most helpers return only true or throw, so in practice this is reached when the
            // direct or overhead cost estimate aggregate came back null.
            if (!response.SubstitutedOnCostEstimateManagedDefines || !response.SubstitutedOnCalculationTemplateManagedDefines || !response.SubstitutedOnGlobalDefines || !response.SubstitutedOnResources)
            {
                throw new ExpertEstimationException("Unable to substitute spreadsheet");
            }

            return response;
        }

        /// <summary>
        /// Moves matching global defines to the new spreadsheet and cell, bumps the list version
        /// only when something changed, and always raises GlobalDefinesUpdated. The fact is raised
        /// even when no define matched, in which case UpdatedDefineIds is empty.
        /// </summary>
        private bool SubstituteOnGlobalDefines(RequestBase<SubstituteNamedCellsRequest> request)
        {
            GlobalDefines globalDefines = _globalDefineListRepository.GetForWrite(request.CurrentContext.ProjectId, _unitOfWork);

            SubstituteNamedCellsRequest req = request.Request;

            // The lock is checked once for the whole list and before any define is inspected, so a
            // locked list fails even when nothing in it would change.
            if (req.ProjectLocks.Any(pl => pl.RecordId == globalDefines.LockId))
            {
                throw new ExpertEstimationException("Can't substitute on Global Define Elements as Global Defines are currently locked");
            }

            List<bool> updatedList = new List<bool>();
            List<Guid> updatedGlobalDefineIds = new List<Guid>();

            foreach (GlobalDefine globalDefine in globalDefines.Items)
            {
                // A define with an empty spreadsheet id is skipped. Otherwise its spreadsheet must
                // be a key of the map and its named reference must be in that key's collection.
                // Unlike RequiresSubstitution, this test does not reject an empty reference first.
                if (globalDefine.SpreadsheetId != Guid.Empty && req.NamedCellsBySpreadsheetIdsToSubstitute.ContainsKey(globalDefine.SpreadsheetId) && req.NamedCellsBySpreadsheetIdsToSubstitute[globalDefine.SpreadsheetId].Contains(globalDefine.SpreadsheetNamedReference))
                {
                    bool spreadsheetChanged = false, spreadsheetNamedReferenceChanged = false;

                    // Each setter is only called when its value differs. For example, moving (A,
                    // "Rate") to (B, "Rate") calls SetSpreadsheetId only, and
                    // spreadsheetNamedReferenceChanged stays false.
                    if (globalDefine.SpreadsheetId != req.NewSpreadsheetId)
                    {
                        spreadsheetChanged = globalDefine.SetSpreadsheetId(request.CurrentContext.ProjectId,
                            req.NewSpreadsheetId);
                    }

                    if (globalDefine.SpreadsheetNamedReference != req.NewNamedCell)
                    {
                        spreadsheetNamedReferenceChanged =
                            globalDefine.SetSpreadsheetNamedReference(request.CurrentContext.ProjectId,
                                req.NewNamedCell);
                    }

                    // A define counts as changed when either setter reports a change. Only changed
                    // defines go into the id list sent with the fact.
                    bool globalDefineChanged = spreadsheetChanged || spreadsheetNamedReferenceChanged;

                    if (globalDefineChanged)
                    {
                        updatedGlobalDefineIds.Add(globalDefine.Id);
                    }

                    updatedList.Add(globalDefineChanged);
                }
            }


            // The version is incremented at most once per request, however many defines changed.
            if (updatedList.Any(i => i))
            {
                globalDefines.IncrementVersion();
            }

            DomainFacts.Raise(new GlobalDefinesUpdated(request.CurrentContext.ProjectId, globalDefines) { UpdatedDefineIds = updatedGlobalDefineIds.ToArray() });

            return true;
        }

        /// <summary>
        /// Repoints the Excel cell identifiers on base resources and the managed defines on group
        /// resources' cost estimates. A resource's lock is only checked when that resource actually
        /// needs substitution, so locked resources with nothing to replace do not stop the request.
        /// </summary>
        private bool SubstituteOnResources(RequestBase<SubstituteNamedCellsRequest> request)
        {

            ProjectAttachments attachments = _projectAttachmentRepository.GetForRead(request.CurrentContext.ProjectId);

            SubstituteNamedCellsRequest req = request.Request;
            // The null-conditional below only matters if the attachment vanished after the guard
            // in SubstituteNamedCells. In that case the new identifier gets a null file name.
            IProjectAttachment newSpreadsheet = attachments.Items.FirstOrDefault(i => i.Id == req.NewSpreadsheetId);

            ResourceSchedule schedule = _resourceScheduleRepository.GetForWrite(request.CurrentContext.ProjectId, _unitOfWork);
            // Only base resources with at least one rate identifier are considered, which narrows
            // the loop before the per-rate checks.
            IUpdatableBaseResource[] baseResources = schedule.GetResourcesOfType<IUpdatableBaseResource>().Where(i => i.BaseRateExcelCellIdentifier.IsNotNull() || i.SellRateExcelCellIdentifier.IsNotNull()).ToArray();
            IUpdatableGroupResource[] groupResources = schedule.GetResourcesOfType<IUpdatableGroupResource>().ToArray();

            foreach (IUpdatableBaseResource res in baseResources)
            {
                // A rate identifier needs substitution only if it is present, has a non-empty
                // attachment id and matches the map through RequiresSubstitution. The base rate
                // and the sell rate are decided independently.
                bool res_baseRateSubstitutionRequired = res.BaseRateExcelCellIdentifier.IsNotNull() && res.BaseRateExcelCellIdentifier.AttachmentId != Guid.Empty && RequiresSubstitution(request, res.BaseRateExcelCellIdentifier);
                bool res_sellRateSubstitutionRequired = res.SellRateExcelCellIdentifier.IsNotNull() && res.SellRateExcelCellIdentifier.AttachmentId != Guid.Empty && RequiresSubstitution(request, res.SellRateExcelCellIdentifier);

                if (res_baseRateSubstitutionRequired)
                {
                    if (req.ProjectLocks.Any(l => l.RecordId == res.Id))
                    {
                        throw new ExpertEstimationException($"Substitute Spreadsheets failed as Base Resource: {res.Name} was locked");
                    }
                    // The new identifier carries the new spreadsheet id, its file name without the
                    // extension, and the new cell name. Base and sell rates that both match end up
                    // pointing at the same new cell.
                    ExcelCellIdentifier newCell = new ExcelCellIdentifier(req.NewSpreadsheetId, newSpreadsheet?.FileName.WithoutFileExtension(), req.NewNamedCell);
                    res.SetBaseRateExcelCellIdentifier(request.CurrentContext.ProjectId, newCell);
                }

                if (res_sellRateSubstitutionRequired)
                {
                    if (req.ProjectLocks.Any(l => l.RecordId == res.Id))
                    {
                        throw new ExpertEstimationException($"Substitute Spreadsheets failed as Base Resource: {res.Name} was locked");
                    }
                    ExcelCellIdentifier newCell = new ExcelCellIdentifier(req.NewSpreadsheetId, newSpreadsheet?.FileName.WithoutFileExtension(), req.NewNamedCell);
                    res.SetSellRateExcelCellIdentifier(request.CurrentContext.ProjectId, newCell);
                }
            }

            foreach (IUpdatableGroupResource gr in groupResources)
            {
                // A double negative over None means at least one managed define matches. Group
                // resources with no match are neither lock-checked nor updated.
                if (!gr.CostEstimate.ManagedDefines.Defines.None(md => RequiresSubstitution(req, md.SpreadsheetId, md.SpreadsheetNamedReference)))
                {
                    if (req.ProjectLocks.Any(l => l.RecordId == gr.Id))
                    {
                        throw new ExpertEstimationException($"Substitute Spreadsheets failed as Group Resource: {gr.Name} was locked");
                    }

                    // The defines are copied to DTOs, the matching ones are edited, and the whole
                    // array is handed back through UpdateManagedDefines. The non-matching entries
                    // go back unchanged alongside the edited ones.
                    ManagedDefineDto[] managedDefines = gr.CostEstimate.ManagedDefines.Defines.Select(ManagedDefineTranslation.ToDto).ToArray();
                    foreach (ManagedDefineDto managedDefine in managedDefines)
                    {
                        if (RequiresSubstitution(req, managedDefine.SpreadsheetId, managedDefine.SpreadsheetNamedReference))
                        {
                            managedDefine.SpreadsheetId = req.NewSpreadsheetId;
                            managedDefine.SpreadsheetNamedReference = req.NewNamedCell;
                        }
                    }

                    gr.CostEstimate.ManagedDefines.UpdateManagedDefines(managedDefines);

                    // A ShardChanged fact is raised for each group resource that was rewritten.
                    DomainFacts.Raise(new ShardChanged(gr));
                }

            }

            return true;
        }

        #region Managed Defines

        /// <summary>
        /// Chains the managed-define areas with &amp;&amp;, so a false result skips every later
        /// area. Only the direct and overhead steps can return false, and they do so when their
        /// aggregate is null.
        /// </summary>
        private bool SubstituteOnManagedDefines(RequestBase<SubstituteNamedCellsRequest> request)
        {
            return SubstituteOnDirectCosts(request)
                   && SubstituteOnOverheadCosts(request)
                   && SubstituteOnQuotationComparisons(request)
                   && SubstituteOnSubcontractorComparisons(request)
                   && SubstituteOnMatrices(request)
                   && SubstituteOnResourceCalculationTemplates(request);
        }

        /// <summary>
        /// Rewrites managed defines on direct cost estimates. It returns false when the aggregate
        /// is null, which then fails the whole request.
        /// </summary>
        private bool SubstituteOnDirectCosts(RequestBase<SubstituteNamedCellsRequest> request)
        {
            DirectCostEstimateAggregate directCosts = _directCostEstimateAggregateRepository.GetForWrite(request.CurrentContext.ProjectId, _unitOfWork);
            SubstituteNamedCellsRequest req = request.Request;

            if (directCosts == null)
            {
                return false;
            }

            //At this point, we need to loop through managed defines and substitute on the appropriate objects
            IUpdatableCostEstimate[] costEstimatesWithManagedDefines =
                directCosts.ItemsById.Values.Where(ce => ce.ManagedDefines.Defines.Any(
                        md => RequiresSubstitution(req, md.SpreadsheetId, md.SpreadsheetNamedReference)))
                    .ToArray();

            foreach (IUpdatableCostEstimate costEstimate in costEstimatesWithManagedDefines)
            {
                SubstituteOnCostEstimateManagedDefines(costEstimate, request);
            }

            return true;
        }
        /// <summary>
        /// Mirrors SubstituteOnDirectCosts for the overhead cost estimate aggregate, with the same
        /// false result when the aggregate is null.
        /// </summary>
        private bool SubstituteOnOverheadCosts(RequestBase<SubstituteNamedCellsRequest> request)
        {
            OverheadCostEstimateAggregate overheadCosts = _overheadCostEstimateAggregateRepository.GetForWrite(request.CurrentContext.ProjectId, _unitOfWork);
            SubstituteNamedCellsRequest req = request.Request;

            if (overheadCosts == null)
            {
                return false;
            }

            //At this point, we need to loop through managed defines and substitute on the appropriate objects
            IUpdatableCostEstimate[] costEstimatesWithManagedDefines =
                overheadCosts.ItemsById.Values.Where(ce => ce.ManagedDefines.Defines.Any(
                        md => RequiresSubstitution(req, md.SpreadsheetId, md.SpreadsheetNamedReference)))
                    .ToArray();

            foreach (IUpdatableCostEstimate costEstimate in costEstimatesWithManagedDefines)
            {
                SubstituteOnCostEstimateManagedDefines(costEstimate, request);
            }

            return true;
        }
        /// <summary>
        /// Shared by the direct and overhead paths. It throws if the estimate is locked, edits the
        /// matching defines through DTO copies, writes the full array back and raises ShardChanged
        /// for the estimate.
        /// </summary>
        private void SubstituteOnCostEstimateManagedDefines(IUpdatableCostEstimate costEstimate, RequestBase<SubstituteNamedCellsRequest> request)
        {
            //Get the defines from the cost estimate
            SubstituteNamedCellsRequest req = request.Request;

            if (req.ProjectLocks.Any(pl => pl.RecordId == costEstimate.Id))
            {
                throw new ExpertEstimationException($"Substitute Spreadsheets failed as Cost Estimate: {costEstimate.Id} was locked");
            }

            // UpdateManagedDefine only edits these DTOs. The change reaches the estimate only
            // through the UpdateManagedDefines call after the loop.
            ManagedDefineDto[] managedDefines = costEstimate.ManagedDefines.Defines.Select(ManagedDefineTranslation.ToDto).ToArray();
            foreach (ManagedDefineDto managedDefine in managedDefines)
            {
                if (RequiresSubstitution(req, managedDefine.SpreadsheetId, managedDefine.SpreadsheetNamedReference))
                {
                    UpdateManagedDefine(req, managedDefine);
                }
            }

            costEstimate.ManagedDefines.UpdateManagedDefines(managedDefines);

            DomainFacts.Raise(new ShardChanged(costEstimate));
        }

        /// <summary>
        /// Unlike the other areas, this edits the quoters' managed define domain models directly
        /// through the IManagedDefineDomainModel overload, with no DTO round-trip and no write-back
        /// call.
        /// </summary>
        private bool SubstituteOnQuotationComparisons(RequestBase<SubstituteNamedCellsRequest> request)
        {
            IQuotationComparisonDomainModel[] comparisons = _quotationComparisonControllerService.GetForWrite(request.CurrentContext.ProjectId, _unitOfWork);

            SubstituteNamedCellsRequest req = request.Request;

            foreach (IQuotationComparisonDomainModel comparison in comparisons)
            {
                // The lock is checked for every comparison, including ones with no matching
                // defines.
                if (req.ProjectLocks.Any(pl => pl.RecordId == comparison.Id))
                {
                    throw new ExpertEstimationException($"Substitute Spreadsheets failed as Quotation Comparison: {comparison.Name} was locked");
                }

                foreach (IQuotationComparisonQuoterDomainModel quoter in comparison.QuoterList.Quoters)
                {
                    // Acts as an Any test: a quoter's independent cost estimate is only walked
                    // when at least one of its defines matches.
                    if (quoter.IndependentCostEstimate.ManagedDefines.Defines.Where(md => RequiresSubstitution(req, md.SpreadsheetId, md.SpreadsheetNamedReference)).ToArray().Any())
                    {
                        foreach (IManagedDefineDomainModel managedDefine in quoter.IndependentCostEstimate.ManagedDefines.Defines)
                        {
                            if (RequiresSubstitution(req, managedDefine.SpreadsheetId, managedDefine.SpreadsheetNamedReference))
                            {
                                UpdateManagedDefine(req, managedDefine);
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Rewrites managed defines on each subcontractor's own cost estimate and on the cost
        /// estimate of each of its items.
        /// </summary>
        private bool SubstituteOnSubcontractorComparisons(RequestBase<SubstituteNamedCellsRequest> request)
        {
            SubcontractorComparisons comparisons = _subcontractorComparisonRepository.GetForWrite(request.CurrentContext.ProjectId, _unitOfWork);
            SubstituteNamedCellsRequest req = request.Request;

            foreach (ISubcontractorComparison comparison in comparisons.Comparisons)
            {
                // A comparison is refused if either its own id or its items lock record id is
                // locked. The check runs for every comparison, whether or not it holds matching
                // defines.
                if (req.ProjectLocks.Any(i => i.RecordId == comparison.Id || i.RecordId == comparison.ItemsLockRecordId))
                {
                    throw new ExpertEstimationException($"Substitute Spreadsheets failed as Subcontractor Comparison: {comparison.Name} was locked");
                }

                foreach (ISubcontractor subcontractor in comparison.Subcontractors)
                {
                    // The subcontractor's own defines are copied here, before its items are
                    // processed, and written back after them.
                    ManagedDefineDto[] cemds = subcontractor.CostEstimate.ManagedDefines.Defines.Select(ManagedDefineTranslation.ToDto).ToArray();

                    IUpdatableCostEstimate[] subcontractorItems = subcontractor.Items.Select(sci => sci.CostEstimate).ToArray();

                    foreach (IUpdatableCostEstimate subcontractorItem in subcontractorItems)
                    {
                        ManagedDefineDto[] managedDefines = subcontractorItem.ManagedDefines.Defines.Select(ManagedDefineTranslation.ToDto).ToArray();
                        foreach (ManagedDefineDto managedDefine in managedDefines)
                        {
                            if (RequiresSubstitution(req, managedDefine.SpreadsheetId, managedDefine.SpreadsheetNamedReference))
                            {
                                UpdateManagedDefine(req, managedDefine);
                            }
                        }

                        // Every item's full define array is written back, even when none of its
                        // defines matched.
                        subcontractorItem.ManagedDefines.UpdateManagedDefines(managedDefines);
                    }

                    foreach (ManagedDefineDto cemd in cemds)
                    {
                        if (RequiresSubstitution(req, cemd.SpreadsheetId, cemd.SpreadsheetNamedReference))
                        {
                            UpdateManagedDefine(req, cemd);
                        }
                    }

                    subcontractor.CostEstimate.ManagedDefines.UpdateManagedDefines(cemds);
                }
            }

            return true;
        }

        /// <summary>
        /// Rewrites managed defines on the cost estimates of every matrix cost estimate template.
        /// </summary>
        private bool SubstituteOnMatrices(RequestBase<SubstituteNamedCellsRequest> request)
        {
            Matrices matrices = _matricesRepository.GetForWrite(request.CurrentContext.ProjectId, _unitOfWork);
            SubstituteNamedCellsRequest req = request.Request;

            foreach (IMatrix matrix in matrices.ItemsById.Values)
            {
                // The lock is taken from the matrix's template list, not from the matrix itself.
                // It is checked for every matrix before any of its templates are looked at.
                if (req.ProjectLocks.Any(pl => pl.RecordId == matrix.MatrixCostEstimateTemplateList.LockId))
                {
                    throw new ExpertEstimationException($"Substitute Spreadsheets failed as Matrix: {matrix.Name} was locked");
                }

                foreach (MatrixCostEstimateTemplate matrixCostEstimateTemplate in matrix.MatrixCostEstimateTemplateList.Items)
                {
                    if (!matrixCostEstimateTemplate.CostEstimate.ManagedDefines.Defines.None(
                        md => RequiresSubstitution(req, md.SpreadsheetId, md.SpreadsheetNamedReference)))
                    {
                        ManagedDefineDto[] managedDefines = matrixCostEstimateTemplate.CostEstimate.ManagedDefines.Defines
                            .Select(ManagedDefineTranslation.ToDto).ToArray();

                        foreach (ManagedDefineDto managedDefine in managedDefines)
                        {
                            if (RequiresSubstitution(req, managedDefine.SpreadsheetId, managedDefine.SpreadsheetNamedReference))
                            {
                                UpdateManagedDefine(req, managedDefine);
                            }
                        }

                        // The edited DTOs are wrapped in a ManagedDefineListDto because the
                        // template's update takes a list DTO rather than an array.
                        matrixCostEstimateTemplate.UpdateManagedDefines(new ManagedDefineListDto
                        {
                            ManagedDefines = managedDefines.ToList()
                        });
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Rewrites managed defines on each resource calculation template's calculation sheet. Each
        /// template's own lock is checked first, whether or not it holds matching defines.
        /// </summary>
        private bool SubstituteOnResourceCalculationTemplates(RequestBase<SubstituteNamedCellsRequest> request)
        {
            ResourceCalculationTemplates calculationTemplates = _resourceCalculationTemplatesRepository.GetForWrite(request.CurrentContext.ProjectId, _unitOfWork);
            SubstituteNamedCellsRequest req = request.Request;

            foreach (IResourceCalculationTemplate calcTemplate in calculationTemplates.Items)
            {
                if (req.ProjectLocks.Any(pl => pl.RecordId == calcTemplate.Id))
                {
                    throw new ExpertEstimationException($"Substitute Spreadsheets failed as Resource Calculation Template: {calcTemplate.Name} was locked");
                }

                if (!calcTemplate.CalculationSheet.ManagedDefines.Defines.None(
                    md => RequiresSubstitution(req, md.SpreadsheetId, md.SpreadsheetNamedReference)))
                {
                    ManagedDefineDto[] managedDefines = calcTemplate.CalculationSheet.ManagedDefines.Defines
                        .Select(ManagedDefineTranslation.ToDto).ToArray();

                    foreach (ManagedDefineDto managedDefine in managedDefines)
                    {
                        if (RequiresSubstitution(req, managedDefine.SpreadsheetId, managedDefine.SpreadsheetNamedReference))
                        {
                            UpdateManagedDefine(req, managedDefine);
                        }
                    }

                    calcTemplate.CalculationSheet.UpdateManagedDefines(new ManagedDefineListDto
                    {
                        ManagedDefines = managedDefines.ToList()
                    });
                }
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Adapts an ExcelCellIdentifier to the main overload by passing its AttachmentId and
        /// NameCell.
        /// </summary>
        private bool RequiresSubstitution(RequestBase<SubstituteNamedCellsRequest> request, ExcelCellIdentifier identifier)
        {
            return RequiresSubstitution(request.Request, identifier.AttachmentId, identifier.NameCell);
        }

        /// <summary>
        /// Requires three things: the spreadsheet id is a map key, the cell name is not null or
        /// empty, and that key's collection contains the name. The key check runs first, so the
        /// indexer never sees a missing key. For example, with {A: ["Rate"]}, (A, "Rate") is true,
        /// while (A, "") and (C, "Rate") are false.
        /// </summary>
        private bool RequiresSubstitution(SubstituteNamedCellsRequest request, Guid spreadsheetId, string namedCell)
        {
            return request.NamedCellsBySpreadsheetIdsToSubstitute.ContainsKey(spreadsheetId) && !namedCell.IsNullOrEmpty() && request.NamedCellsBySpreadsheetIdsToSubstitute[spreadsheetId].Contains(namedCell);
        }

        /// <summary>
        /// Changes only the DTO. The caller must pass the edited DTOs back to the owning object for
        /// the substitution to take effect.
        /// </summary>
        private void UpdateManagedDefine(SubstituteNamedCellsRequest request, ManagedDefineDto managedDefine)
        {
            managedDefine.SpreadsheetId = request.NewSpreadsheetId;
            managedDefine.SpreadsheetNamedReference = request.NewNamedCell;
        }

        /// <summary>
        /// Changes the live domain model through its own update methods, so no write-back step is
        /// needed.
        /// </summary>
        private void UpdateManagedDefine(SubstituteNamedCellsRequest request, IManagedDefineDomainModel managedDefine)
        {
            managedDefine.UpdateSpreadsheetId(request.NewSpreadsheetId);
            managedDefine.UpdateSpreadsheetNamedReference(request.NewNamedCell);
        }

        /// <summary>
        /// Builds a name-to-value map from an attachment's named cell defines. A null attachment
        /// gives an empty dictionary.
        /// </summary>
        private static IDictionary<string, decimal> GetSpreadsheetValuesByNamedCell(IProjectAttachment projectAttachment)
        {
            if (projectAttachment != null)
            {
                return projectAttachment.NamedCellDefineList.Items.ToDictionaryWithCapacity(x => x.Name, x => x.Value);
            }
            return new Dictionary<string, decimal>();
        }

    }
}
