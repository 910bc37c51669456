using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.GlobalDefineFacts;
using Calretec.ExpertEstimation.Domain.Interfaces;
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
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetSubstitution
{
    /// <summary>
    /// Replaces a set of spreadsheet attachments with one new attachment wherever project data
    /// refers to them. Any lock found along the way aborts the operation with an
    /// ExpertEstimationException.
    /// </summary>
    public class SubstituteSpreadsheetUpdateDomainService : DomainService, ISubstituteSpreadsheetsUpdateDomainService
    {
        #region Setup 
        /// <summary>
        /// Every repository is loaded for write against this single unit of work, so all
        /// substitutions share one set of pending changes.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly IProjectAttachmentRepository _projectAttachmentRepository;
        private readonly IGlobalDefineListRepository _globalDefineListRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IDirectCostEstimateAggregateRepository _directCostEstimateAggregateRepository;
        private readonly IOverheadCostEstimateAggregateRepository _overheadCostEstimateAggregateRepository;
        private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;
        private readonly IMatricesRepository _matricesRepository;
        private readonly IResourceCalculationTemplatesRepository _resourceCalculationTemplatesRepository;

        public SubstituteSpreadsheetUpdateDomainService(IProjectAttachmentRepository projectAttachmentRepository,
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
            _unitOfWork = unitOfWork;

            _projectAttachmentRepository = projectAttachmentRepository;
            _globalDefineListRepository = globalDefineListRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _directCostEstimateAggregateRepository = directCostEstimateAggregateRepository;
            _overheadCostEstimateAggregateRepository = overheadCostEstimateAggregateRepository;
            _quotationComparisonControllerService = quotationComparisonControllerService;
            _subcontractorComparisonRepository = subcontractorComparisonRepository;
            _matricesRepository = matricesRepository;
            _resourceCalculationTemplatesRepository = resourceCalculationTemplatesRepository;
        }
        #endregion

        /// <summary>
        /// Returns a response only when every step succeeds. Otherwise it throws, either for a
        /// missing new attachment, a lock, or a step that reported false.
        /// </summary>
        public SubstituteSpreadsheetResponse SubstituteSpreadsheets(RequestBase<SubstituteSpreadsheetRequest> request)
        {
            // Validate that the project has a Project Attachment with the Substitute Id
            var projectAttachments = _projectAttachmentRepository.GetForRead(request.CurrentContext.ProjectId, false).Items
                                                                 .FirstOrDefault(i => i.Id == request.Request.NewSpreadsheetId);

            // The new spreadsheet must already be an attachment of the current project. Nothing is
            // changed if it is not.
            if (projectAttachments == null)
            {
                // This is the same generic message used when a step reports false, so callers
                // cannot tell the two cases apart by text.
                throw new ExpertEstimationException("Unable to substitute spreadsheet");
            }

            // Call the Global Define Repository to perform the Substitution operation
            var response = new SubstituteSpreadsheetResponse()
            {
                // Change in release 1.19.77 -- these operations can NOT fail; they will bubble up an exception if an element is locked
                SubstitutedOnGlobalDefines = SubstituteOnGlobalDefines(request),
                SubstitutedOnResources = SubstituteOnResources(request),
                SubstitutedOnCostEstimateManagedDefines = SubstituteOnManagedDefines(request),
                SubstitutedOnCalculationTemplateManagedDefines = SubstituteOnResourceCalculationTemplates(request)
            };

            // Conditionally return True if all were substituted
            if (response.SubstitutedOnCostEstimateManagedDefines &&
                response.SubstitutedOnCalculationTemplateManagedDefines &&
                response.SubstitutedOnGlobalDefines &&
                response.SubstitutedOnResources)
            {
                // Every flag must be true to get here. Any false flag becomes an exception, so a
                // caller never receives a partly-false response.
                return response;
            }
            else
            {
                throw new ExpertEstimationException("Unable to substitute spreadsheet");
            }
        }

        /// <summary>
        /// Individually Substitutes selected Spreadsheets on Global Define elements with a new one for the User.
        /// </summary>
        /// <param name="request">The input data for Substituting spreadsheets</param>
        /// <returns>if the operation was a success (on all impacted defines).  It can return false if 1 or more spreadsheets were NOT substituted</returns>
        private bool SubstituteOnGlobalDefines(RequestBase<SubstituteSpreadsheetRequest> request)
        {
            // Retrieve all of the Global Define elements for the Write operation
            var globalDefines = _globalDefineListRepository.GetForWrite(request.CurrentContext.ProjectId, _unitOfWork);

            // Check to see if the Global Defines have been locked in the ProjectLocks 
            if (request.Request.ProjectLocks.Any(pl => pl.RecordId == globalDefines.LockId))
            {
                // One lock on the global define list blocks the whole operation, even when no
                // define uses a spreadsheet being replaced.
                throw new ExpertEstimationException("Can't substitute on Global Define Elements as Global Defines are currently locked");
            }

            // Create a Dictionary with all Spreadsheet Ids to replace 
            var updatedDefineIds = new Dictionary<Guid, bool>();

            // Iterate through the Global Defines to find the ones that need to be replaced
            foreach (var globalDefine in globalDefines.Items)
            {
                // Defines with an empty spreadsheet id are skipped even when Guid.Empty appears in
                // SpreadsheetsToSubstitute.
                if (globalDefine.SpreadsheetId != Guid.Empty)
                {
                    if (request.Request.SpreadsheetsToSubstitute.Contains(globalDefine.SpreadsheetId))
                    {
                        // Dictionary.Add throws if two global defines share the same Id. The
                        // stored value is whatever SetSpreadsheetId reports, so a false entry
                        // makes this step return false.
                        updatedDefineIds.Add(globalDefine.Id, globalDefine.SetSpreadsheetId(
                                                                  request.CurrentContext.ProjectId,
                                                                  request.Request.NewSpreadsheetId));
                    }
                }
            }

            // Increment the Global Define version if any of the Global Defines have been updated
            if (updatedDefineIds.Values.Any(i => i))
            {
                // The version only moves when at least one define reported a change. A request
                // that matches nothing leaves the version as it was.
                globalDefines.IncrementVersion();
            }

            // Update the Global Defines that they have changed
            DomainFacts.Raise(new GlobalDefinesUpdated(request.CurrentContext.ProjectId, globalDefines)
            {
                UpdatedDefineIds = updatedDefineIds.Where(kvp => kvp.Value)
                                                   .Select(kvp => kvp.Key)
                                                   .ToArray()
            });

            // Check to see if all have been replaced with the new spreadsheet id
            return updatedDefineIds.Values.All(i => i);
        }

        /// <summary>
        /// Individually Substitutes selected Spreadsheets on Resources with a new one for the User.
        /// </summary>
        /// <param name="request">The input data for Substituting spreadsheets</param>
        /// <returns>if the operation was a success (on all impacted resources).  It can return false if 1 or more spreadsheets were NOT substituted</returns>
        private bool SubstituteOnResources(RequestBase<SubstituteSpreadsheetRequest> request)
        {
            // Retrieve the ResourceSchedule for WRITE!!!  
            var resourceSchedule = _resourceScheduleRepository.GetForWrite(request.CurrentContext.ProjectId, _unitOfWork);

            // Get all of the Base Resources that have attachments
            var baseResources = resourceSchedule.GetResourcesOfType<IUpdatableBaseResource>()
                                                .Where(i => !Equals(i.BaseRateExcelCellIdentifier, null) ||
                                                            !Equals(i.SellRateExcelCellIdentifier, null))
                                                .ToArray();

            // Get all of the Group Resources that have attachments
            var groupResources = resourceSchedule.GetResourcesOfType<IUpdatableGroupResource>().ToArray();

            // Iterate through all of the Base Resources and Update the Attachments
            foreach (var resource in baseResources)
            {
                // The null check must come before AttachmentId is read. An empty AttachmentId
                // never counts as a match.
                var matchesBaseRateExcelCellIdentifier = resource.BaseRateExcelCellIdentifier.IsNotNull() &&
                                                          resource.BaseRateExcelCellIdentifier.AttachmentId != Guid.Empty &&
                                                          request.Request.SpreadsheetsToSubstitute.Contains(resource.BaseRateExcelCellIdentifier.AttachmentId);

                var matchesSellRateExcelCellId = resource.SellRateExcelCellIdentifier.IsNotNull() &&
                                                  resource.SellRateExcelCellIdentifier.AttachmentId != Guid.Empty &&
                                                  request.Request.SpreadsheetsToSubstitute.Contains(resource.SellRateExcelCellIdentifier.AttachmentId);

                if (matchesBaseRateExcelCellIdentifier)
                {
                    // Check to see if the Resource's Attachment has been locked in the ProjectLocks 
                    if (request.Request.ProjectLocks.Any(l => l.RecordId == resource.Id))
                    {
                        // The lock is checked only after a matching identifier is found. Locked
                        // resources with no matching spreadsheet are ignored.
                        throw new ExpertEstimationException($"Substitute Spreadsheets failed as Base Resource: {resource.Name} was locked");
                    }

                    // replace the BaseRateExcelCellIdentifier with the new Spreadsheet Identifier
                    var newBaseRateCellId = new ExcelCellIdentifier(request.Request.NewSpreadsheetId,
                                                                    request.Request.NewSpreadsheetName,
                                                                    resource.BaseRateExcelCellIdentifier.NameCell);

                    // Only the attachment id and name change. The original NameCell is kept, so
                    // the cell reference now points into the new spreadsheet.
                    resource.SetBaseRateExcelCellIdentifier(request.CurrentContext.ProjectId, newBaseRateCellId);
                }

                if (matchesSellRateExcelCellId)
                {
                    // Check to see if the Resource's Attachment has been locked in the ProjectLocks 
                    if (request.Request.ProjectLocks.Any(l => l.RecordId == resource.Id))
                    {
                        throw new ExpertEstimationException($"Substitute Spreadsheets failed as Base Resource: {resource.Name} was locked");
                    }

                    // replace the SellRateExcelCellIdentifier with the new Spreadsheet Identifier
                    var newSellRateCellId = new ExcelCellIdentifier(request.Request.NewSpreadsheetId,
                                                                    request.Request.NewSpreadsheetName,
                                                                    resource.SellRateExcelCellIdentifier.NameCell);
                    // The base rate and sell rate are checked separately, so a resource can have
                    // one or both identifiers replaced.
                    resource.SetSellRateExcelCellIdentifier(request.CurrentContext.ProjectId, newSellRateCellId);
                }
            }

            // Iterate through the Group Resources that have Managed Defines and replace them with a new Spreadsheet
            foreach (var gr in groupResources)
            {
                // None is the inverse of Any here. The group resource is only touched when at
                // least one of its managed defines refers to a spreadsheet being replaced.
                var hasNoSpreadsheetsToSubstitute = gr.CostEstimate.ManagedDefines.Defines
                                                      .None(md => request.Request.SpreadsheetsToSubstitute.Contains(md.SpreadsheetId));

                if (!hasNoSpreadsheetsToSubstitute)
                {
                    // Check to see if the Group Resource's Attachment has been locked in the ProjectLocks 
                    if (request.Request.ProjectLocks.Any(l => l.RecordId == gr.Id))
                    {
                        // A locked group resource only stops the operation when it actually holds
                        // a matching spreadsheet. Base resources follow the same rule.
                        throw new ExpertEstimationException($"Substitute Spreadsheets failed as Group Resource: {gr.Name} was locked");
                    }

                    // get a list of all Managed Define Ids
                    var listOfManagedDefines = gr.CostEstimate.ManagedDefines.Defines.Select(md => md.ToDto()).ToArray();

                    // Iterate over the Managed define Ids to check if they are in the list of SpreadsheetsToSubstitute
                    foreach (var managedDefine in listOfManagedDefines)
                    {
                        if (request.Request.SpreadsheetsToSubstitute.Contains(managedDefine.SpreadsheetId))
                        {
                            // This edits the DTO copies, not the defines. The change only takes
                            // effect through UpdateManagedDefines below, and non-matching DTOs are
                            // passed back unchanged.
                            managedDefine.SpreadsheetId = request.Request.NewSpreadsheetId;
                        }
                    }

                    // The whole list is handed back, not only the changed entries.
                    gr.CostEstimate.ManagedDefines.UpdateManagedDefines(listOfManagedDefines);
                    // ShardChanged is raised per group resource after its defines are replaced.
                    DomainFacts.Raise(new ShardChanged(gr));
                }
            }

            // This always returns true. A locked resource throws rather than returning false, so a
            // false result can never come from this step.
            return true;
        }

        /// <summary>
        /// Individually Substitutes selected Spreadsheets on Managed Defines where applicable (Costs & Compare Quotations) with a new one for the User.
        /// </summary>
        /// <param name="req">The input data for Substituting spreadsheets</param>
        /// <returns>if the operation was a success (on all IManagedDefine elements...it can return false if 1 or more spreadsheets were NOT substituted</returns>
        private bool SubstituteOnManagedDefines(RequestBase<SubstituteSpreadsheetRequest> req)
        {
            // The && chain short-circuits. If the direct cost aggregate is missing,
            // SubstituteOnDirectCosts returns false and none of the later steps run. A lock does
            // not return false here: it throws from inside the step that finds it.
            return (SubstituteOnDirectCosts(req) &&
                    SubstituteOnOverheadCosts(req) &&
                    SubstituteOnQuotationComparisons(req) &&
                    SubstituteOnSubcontractorComparisons(req) &&
                    SubstituteOnMatrices(req) &&
                    SubstituteOnResourceCalculationTemplates(req));
        }

        /// <summary>
        /// Substitutes Spreadsheets on Direct Costs with a new one for the User.
        /// </summary>
        /// <param name="request">The input data for Substituting spreadsheets</param>
        /// <returns>Returns true if the method is successful</returns>
        private bool SubstituteOnDirectCosts(RequestBase<SubstituteSpreadsheetRequest> request)
        {
            // Retrieve all of the Direct Cost Estimates
            var directCostEstimates = _directCostEstimateAggregateRepository.GetForWrite(request.CurrentContext.ProjectId, _unitOfWork);

            // Verify that it is found
            if (Equals(directCostEstimates, null))
            {
                // A missing direct cost aggregate is the only way this step reports failure.
                // Through SubstituteOnManagedDefines that becomes the generic exception in
                // SubstituteSpreadsheets.
                return false;
            }

            // Get all of the Direct Cost Estimates that have Managed Defines
            var ces = directCostEstimates.ItemsById.Values
                                         .Where(ce => ce.ManagedDefines.Defines.Any(md => request.Request.SpreadsheetsToSubstitute.Contains(md.SpreadsheetId)))
                                         .ToArray();

            // Iterate through all of the Cost Estimates and Update the Attachments
            foreach (var costEstimate in ces)
            {
                // The helper throws if this cost estimate is locked. Any estimates earlier in the
                // array have already been updated by then.
                SubstituteOnCostEstimateManagedDefines(costEstimate, request);
            }

            return true;
        }

        /// <summary>
        /// Substitutes Spreadsheets on Overhead Costs with a new one for the User.
        /// </summary>
        /// <param name="request">The input data for Substituting spreadsheets</param>
        /// <returns>Returns true if the method is successful</returns>
        private bool SubstituteOnOverheadCosts(RequestBase<SubstituteSpreadsheetRequest> request)
        {
            // Retrieve all of the Overhead Cost Estimates
            var overheadCostEstimates = _overheadCostEstimateAggregateRepository.GetForWrite(request.CurrentContext.ProjectId, _unitOfWork);

            // Verify that it is found
            if (Equals(overheadCostEstimates, null))
            {
                // A missing overhead cost aggregate returns false. That makes
                // SubstituteOnManagedDefines false, which ends the whole operation with the
                // generic exception.
                return false;
            }

            // Get all of the Overhead Cost Estimates that have Managed Defines
            var ces = overheadCostEstimates.ItemsById.Values
                                           .Where(ce => ce.ManagedDefines.Defines.Any(md => request.Request.SpreadsheetsToSubstitute.Contains(md.SpreadsheetId)))
                                           .ToArray();

            // Iterate through all of the Cost Estimates and Update the Attachments
            foreach (var costEstimate in ces)
            {
                SubstituteOnCostEstimateManagedDefines(costEstimate, request);
            }

            return true;
        }

        /// <summary>
        /// Updates a Cost Estimate with Substituted Spreadsheets
        /// </summary>
        /// <param name="costEstimate">The Cost Estimate that we are to Update</param>
        /// <param name="request">The input data for Substituting spreadsheets</param>
        private void SubstituteOnCostEstimateManagedDefines(IUpdatableCostEstimate costEstimate, RequestBase<SubstituteSpreadsheetRequest> request)
        {
            // Check to see if the Cost Estimate has been locked in the ProjectLocks 
            if (request.Request.ProjectLocks.Any(pl => pl.RecordId == costEstimate.Id))
            {
                // Unlike the group resource and calculation template messages, this one identifies
                // the estimate by Id rather than by name.
                throw new ExpertEstimationException($"Substitute Spreadsheets failed as Cost Estimate: {costEstimate.Id} was locked");
            }

            // get a list of all Managed Define Ids
            var managedDefineDtos = costEstimate.ManagedDefines.Defines.Select(md => md.ToDto()).ToArray();

            // Iterate over the Managed define Ids to check if they are in the list of SpreadsheetsToSubstitute
            foreach (var dto in managedDefineDtos)
            {
                if (request.Request.SpreadsheetsToSubstitute.Contains(dto.SpreadsheetId))
                {
                    // SpreadsheetId is changed on the DTO copies. The estimate's defines only
                    // change once UpdateManagedDefines is called below.
                    dto.SpreadsheetId = request.Request.NewSpreadsheetId;
                }
            }

            // substitute the managed defines
            costEstimate.ManagedDefines.UpdateManagedDefines(managedDefineDtos);
            // ShardChanged is raised for each cost estimate that had a matching define.
            DomainFacts.Raise(new ShardChanged(costEstimate));
        }

        /// <summary>
        /// Substitutes Spreadsheets on Quotation Comparisons with a new one for the User.
        /// </summary>
        /// <param name="request">The input data for Substituting spreadsheets</param>
        /// <returns>Returns true if the method is successful</returns>
        private bool SubstituteOnQuotationComparisons(RequestBase<SubstituteSpreadsheetRequest> request)
        {
            // Retrieve all of the Quotation Comparisons that have Managed Defines - For Write
            var qcs = _quotationComparisonControllerService.GetForWrite(request.CurrentContext.ProjectId, _unitOfWork);

            // Iterate through the Quotation Comparisons that need to be Updated
            foreach (var qc in qcs)
            {
                // Check to see if the Quotation Comparison has been locked in the ProjectLocks 
                if (request.Request.ProjectLocks.Any(pl => pl.RecordId == qc.Id))
                {
                    // The lock check runs for every quotation comparison, whether or not it holds
                    // a matching spreadsheet. Any locked comparison therefore blocks the whole
                    // substitution.
                    throw new ExpertEstimationException($"Substitute Spreadsheets failed as Quotation Comparison: {qc.Name} was locked");
                }

                // find the Quoter Cost Estimates that contain the Managed Defines to Substitute 
                foreach (var quoter in qc.QuoterList.Quoters)
                {
                    // Quoters whose independent estimate has no matching define are left as they
                    // are.
                    if (quoter.IndependentCostEstimate.ManagedDefines.Defines.Any(md => request.Request.SpreadsheetsToSubstitute.Contains(md.SpreadsheetId)))
                    {
                        foreach (var manDef in quoter.IndependentCostEstimate.ManagedDefines.Defines)
                        {
                            if (request.Request.SpreadsheetsToSubstitute.Contains(manDef.SpreadsheetId))
                            {
                                // Quoter defines are updated in place through UpdateSpreadsheetId,
                                // not by round-tripping DTOs through UpdateManagedDefines.
                                manDef.UpdateSpreadsheetId(request.Request.NewSpreadsheetId);
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Substitutes Spreadsheets on Subcontractor Comparisons with a new one for the User.
        /// </summary>
        /// <param name="request">The input data for Substituting spreadsheets</param>
        /// <returns>Returns true if the method is successful</returns>
        private bool SubstituteOnSubcontractorComparisons(RequestBase<SubstituteSpreadsheetRequest> request)
        {
            // Retrieve all of the Subcontractor Comparisons that have Managed Defines
            var scc = _subcontractorComparisonRepository.GetForWrite(request.CurrentContext.ProjectId, _unitOfWork);

            // Iterate through the Subcontractor Comparisons that need to be Updated
            foreach (var comparison in scc.Comparisons)
            {
                // Check to see if the Subcontractor Comparison has been locked in the ProjectLocks 
                if (request.Request.ProjectLocks.Any(i => i.RecordId == comparison.Id ||
                                                          i.RecordId == comparison.ItemsLockRecordId))
                {
                    // Either the comparison itself or its items lock record blocks the operation.
                    // This check runs for every comparison, even one without matching
                    // spreadsheets.
                    throw new ExpertEstimationException($"Substitute Spreadsheets failed as Subcontractor Comparison: {comparison.Name} was locked");
                }

                // Every subcontractor and item gets UpdateManagedDefines, even when none of its
                // defines match. Non-matching lists are written back unchanged.
                foreach (var subCon in comparison.Subcontractors)
                {
                    // The subcontractor's own DTOs are captured here, before its items are
                    // processed. They are remapped and written back only after the item loop.
                    var managedDefineDtosSubCon = subCon.CostEstimate.ManagedDefines.Defines.Select(md => md.ToDto()).ToArray();

                    // make change for the Costs the Subcontractors have
                    foreach (var item in subCon.Items.Select(i => i.CostEstimate).ToArray())
                    {
                        var managedDefineDtosCosts = item.ManagedDefines.Defines.Select(md => md.ToDto()).ToArray();

                        // Iterate over the Managed define Ids to check if they are in the list of SpreadsheetsToSubstitute
                        foreach (var dto in managedDefineDtosCosts)
                        {
                            if (request.Request.SpreadsheetsToSubstitute.Contains(dto.SpreadsheetId))
                            {
                                dto.SpreadsheetId = request.Request.NewSpreadsheetId;
                            }
                        }

                        // substitute the managed defines
                        item.ManagedDefines.UpdateManagedDefines(managedDefineDtosCosts);
                    }

                    // Iterate over the Managed define Ids to check if they are in the list of SpreadsheetsToSubstitute
                    foreach (var dto in managedDefineDtosSubCon)
                    {
                        if (request.Request.SpreadsheetsToSubstitute.Contains(dto.SpreadsheetId))
                        {
                            dto.SpreadsheetId = request.Request.NewSpreadsheetId;
                        }
                    }

                    // substitute the managed defines
                    subCon.CostEstimate.ManagedDefines.UpdateManagedDefines(managedDefineDtosSubCon);
                }
            }

            return true;
        }

        /// <summary>
        /// Substitutes Spreadsheets on Matrices with a new one for the User.
        /// </summary>
        /// <param name="request">The input data for Substituting spreadsheets</param>
        /// <returns>Returns true if the method is successful</returns>
        private bool SubstituteOnMatrices(RequestBase<SubstituteSpreadsheetRequest> request)
        {
            // Retrieve all of the Matrices that have Managed Defines
            var matrices = _matricesRepository.GetForWrite(request.CurrentContext.ProjectId, _unitOfWork);

            // Iterate through the Matrices that need to be Updated
            foreach (var matrix in matrices.ItemsById.Values)
            {
                // check the Cost Estimate Template List first (since we can't edit the Resources in the Matrix target due to ID changes); we have to edit the template
                if (request.Request.ProjectLocks.Any(pl => pl.RecordId == matrix.MatrixCostEstimateTemplateList.LockId))
                {
                    // The lock is taken on the matrix's cost estimate template list LockId, not on
                    // the matrix id. Any matrix whose list is locked blocks the operation,
                    // matching or not.
                    throw new ExpertEstimationException($"Substitute Spreadsheets failed as Matrix: {matrix.Name} was locked");
                }

                // Edits go to the templates rather than to the matrix targets, per the comment
                // above.
                foreach (var matrixCostEstimateTemplate in matrix.MatrixCostEstimateTemplateList.Items)
                {
                    // Check to see if the Matrix Cost Estimate Template has Managed Defines that need to be Substituted
                    if (matrixCostEstimateTemplate.CostEstimate.ManagedDefines.Defines.Any(md => request.Request.SpreadsheetsToSubstitute.Contains(md.SpreadsheetId)))
                    {
                        // create the DTO that will be substituted, then remap the DTO
                        var managedDefineDtos = matrixCostEstimateTemplate.CostEstimate.ManagedDefines.Defines.Select(md => md.ToDto()).ToArray();

                        foreach (var dto in managedDefineDtos)
                        {
                            if (request.Request.SpreadsheetsToSubstitute.Contains(dto.SpreadsheetId))
                            {
                                // Only entries whose spreadsheet is in the substitution list are
                                // remapped. The rest keep their ids and are written back as they
                                // were.
                                dto.SpreadsheetId = request.Request.NewSpreadsheetId;
                            }
                        }

                        // perform the Substitution operation
                        matrixCostEstimateTemplate.UpdateManagedDefines(new ManagedDefineListDto()
                        {
                            ManagedDefines = managedDefineDtos.ToList()
                        });
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Substitutes Spreadsheets on Resource Calculation Templates with a new one for the User.
        /// </summary>
        /// <param name="request">The input data for Substituting spreadsheets</param>
        /// <returns>Returns true if the method is successful</returns>
        /// <remarks>
        /// Release 1.13.114 - This method has been added
        /// </remarks>
        private bool SubstituteOnResourceCalculationTemplates(RequestBase<SubstituteSpreadsheetRequest> request)
        {
            // Retrieve all of the Resource Calculation Templates that have Managed Defines
            var resourceCalculationTemplates = _resourceCalculationTemplatesRepository.GetForWrite(request.CurrentContext.ProjectId, _unitOfWork);

            // Iterate through the Resource Calculation Templates that need to be Updated
            foreach (var calcTemplate in resourceCalculationTemplates.Items)
            {
                // Check to see if the Resource Calculation Template has been locked in the ProjectLocks
                if (request.Request.ProjectLocks.Any(pl => pl.RecordId == calcTemplate.Id))
                {
                    // Every calculation template is checked for a lock before matching. A locked
                    // template with no matching spreadsheet still stops the operation.
                    throw new ExpertEstimationException($"Substitute Spreadsheets failed as Resource Calculation Template: {calcTemplate.Name} was locked");
                }

                // Check to see if the Managed Defines for a given target, will have their Managed Defines substituted                    
                if (calcTemplate.CalculationSheet.ManagedDefines.Defines.Any(md => request.Request.SpreadsheetsToSubstitute.Contains(md.SpreadsheetId)))
                {
                    // Build up the Managed Defines to Substitute
                    var managedDefineDtos = calcTemplate.CalculationSheet.ManagedDefines.Defines.Select(md => md.ToDto()).ToArray();

                    foreach (var dto in managedDefineDtos)
                    {
                        if (request.Request.SpreadsheetsToSubstitute.Contains(dto.SpreadsheetId))
                        {
                            // Remapping is done on DTO copies and applied through
                            // UpdateManagedDefines on the calculation sheet.
                            dto.SpreadsheetId = request.Request.NewSpreadsheetId;
                        }
                    }

                    // Substitute the Managed Defines accordingly
                    calcTemplate.CalculationSheet.UpdateManagedDefines(new ManagedDefineListDto()
                    {
                        ManagedDefines = managedDefineDtos.ToList()
                    });
                }
            }

            // This always returns true. Failures surface only as exceptions.
            return true;
        }
    }
}
