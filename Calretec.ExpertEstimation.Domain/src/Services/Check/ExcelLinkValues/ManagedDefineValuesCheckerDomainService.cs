namespace Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Calretec.ExpertEstimation.Dtos.ProjectAttachments.ManagedDefinesLinkedToSpreadsheetDtos;
    using Enums;
    using Interfaces;
    using Calretec.ExpertEstimation.Interfaces;
    using Models.QuotationComparisons;
    using ProjectMessageTypes;
    using ProjectMessageTypes.ManagedDefines;
    using Repositories;
    using Services.Controller;
    using Services.Controller.QuotationComparisons;
    using Services.Creation;
    using Services.Query;

    /// <summary>
    /// Reads project data through nine injected services and repositories. Its only state-changing
    /// call is ReplaceMessagesForProjectSource at the end of CheckSpreadsheetValues, so the other
    /// two public methods only read.
    /// </summary>
    public class ManagedDefineValuesCheckerDomainService : DomainServiceThatWritesAggregates, IManagedDefineValuesCheckerDomainService
    {
        /// <summary>
        /// Supplies the attachments and their named cells; only CheckSpreadsheetValues uses it, to
        /// build the value lookup.
        /// </summary>
        private readonly IProjectAttachmentRepository _projectAttachmentRepository;
        /// <summary>
        /// Used once per check, to swap in the new message set for the ManagedDefinesMetadata
        /// source.
        /// </summary>
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        /// <summary>
        /// Gives both the direct cost schedule and, through a separate GetManagedDefines call per
        /// item, that item's defines.
        /// </summary>
        private readonly IDirectCostScheduleQueryDomainService _directCostScheduleQueryDomainService;
        /// <summary>
        /// The overhead counterpart of the direct cost query service, used in the same two-step
        /// way.
        /// </summary>
        private readonly IOverheadCostScheduleQueryDomainService _overheadCostScheduleQueryDomainService;
        private readonly IMatricesRepository _matricesRepository;
        /// <summary>
        /// Subcontractor comparisons hold defines at two levels: each subcontractor's own cost
        /// estimate and each of its items.
        /// </summary>
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;
        /// <summary>
        /// Quotation comparisons are read through a controller service rather than a repository.
        /// Its GetForRead result is enumerated directly as a sequence of comparisons.
        /// </summary>
        private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;
        /// <summary>
        /// Only resources of type IUpdatableGroupResource are taken from this schedule, so other
        /// resource kinds are never checked or listed.
        /// </summary>
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        /// <summary>
        /// Calculation templates are filtered up front to those with at least one linked define.
        /// </summary>
        private readonly IResourceCalculationTemplatesRepository _resourceCalcTemplatesRepository;
        /// <summary>
        /// Collects messages across one CheckSpreadsheetValues call and is never cleared here.
        /// Calling the check twice on the same instance passes the first run's messages again with
        /// the second run's, so an instance should serve one check.
        /// </summary>
        private readonly List<ProjectMessage> _projectMessages = new List<ProjectMessage>();
        /// <summary>
        /// Set only by CheckSpreadsheetValues; CheckManagedDefineLinkDetails reads it and relies on
        /// that method having filled it first in the same call.
        /// </summary>
        private Dictionary<Guid, Dictionary<string, decimal>> _spreadsheetValuesByNamedCellReferenceBySpreadsheetId;

        /// <summary>
        /// Stores each dependency as given, with no null checks, so a missing one only fails when a
        /// method reaches the call that uses it. The unit of work goes to the base class.
        /// </summary>
        public ManagedDefineValuesCheckerDomainService(IUnitOfWork unitOfWork, IProjectAttachmentRepository projectAttachmentRepository, IProjectMessageManagementDomainService projectMessageManagementDomainService, IDirectCostScheduleQueryDomainService directCostScheduleQueryDomainService, IOverheadCostScheduleQueryDomainService overheadCostScheduleQueryDomainService, IMatricesRepository matricesRepository, ISubcontractorComparisonRepository subcontractorComparisonRepository, IQuotationComparisonControllerService quotationComparisonControllerService, IResourceScheduleRepository resourceScheduleRepository, IResourceCalculationTemplatesRepository resourceCalcTemplatesRepository)
            : base(unitOfWork)
        {
            _projectAttachmentRepository = projectAttachmentRepository;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _directCostScheduleQueryDomainService = directCostScheduleQueryDomainService;
            _overheadCostScheduleQueryDomainService = overheadCostScheduleQueryDomainService;
            _matricesRepository = matricesRepository;
            _subcontractorComparisonRepository = subcontractorComparisonRepository;
            _quotationComparisonControllerService = quotationComparisonControllerService;
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceCalcTemplatesRepository = resourceCalcTemplatesRepository;
        }

        /// <summary>
        /// Compares every spreadsheet-linked define in the project against the current value of its
        /// named cell, then replaces all project messages of this source with the result. An empty
        /// message list still replaces, which clears earlier warnings once everything is back in
        /// sync.
        /// </summary>
        public void CheckSpreadsheetValues(Guid projectId)
        {
            // The attachments are read only for their ids and named cells, and those feed the
            // lookup built next.
            var projectAttachments = _projectAttachmentRepository.GetForRead(projectId);
            // Builds a lookup of attachment id to its named cells and their values, used by every
            // check in this run. ToDictionary throws if two attachments share an id or one
            // attachment has two named cells with the same name, so a duplicate aborts the whole
            // check before any message is written. Name keys use the default string comparer, so
            // matching a named reference is case-sensitive.
            _spreadsheetValuesByNamedCellReferenceBySpreadsheetId = projectAttachments.Items.ToDictionary(k => k.Id, v => v.NamedCellDefineList.Items.ToDictionary(tk => tk.Name, tv => tv.Value));

            // Only schedule items with a quantity are checked; items whose quantity has no value
            // are skipped even if their defines are linked. The same filter is used by the other
            // two methods, so all three agree on what counts.
            foreach (var item in _directCostScheduleQueryDomainService.GetDirectCostSchedule(projectId).Items.Where(i => i.Quantity.HasValue).ToArray())
            {
                // One GetManagedDefines call per quantified item, keyed by project and item id.
                // The work grows with the number of scheduled items, not with the number of linked
                // defines.
                var managedDefinesDto = _directCostScheduleQueryDomainService.GetManagedDefines(projectId, item.Id);
                // GetManagedDefines may return null for an item, which is treated as having no
                // defines.
                if (managedDefinesDto != null)
                {
                    // Every define is passed on, linked or not; unlinked ones are dropped at the
                    // start of CheckManagedDefineLinkDetails.
                    foreach (var managedDefine in managedDefinesDto.ManagedDefines)
                    {
                        // For schedule items the item id is the entity and its cost estimate id is
                        // the child, so the resulting message points at that exact estimate.
                        CheckManagedDefineLinkDetails(managedDefine.Name, managedDefine.Value, managedDefine.SpreadsheetNamedReference, managedDefine.SpreadsheetId, item.Id, item.CostEstimateId, ManagedDefinesArea.DirectCostItemCostEstimate);
                    }
                }
            }

            // Mirrors the direct cost loop, with the same quantity filter and the same null
            // handling, but reports under the overhead area.
            foreach (var item in _overheadCostScheduleQueryDomainService.GetOverheadCostSchedule(projectId).Items.Where(i => i.Quantity.HasValue).ToArray())
            {
                var managedDefinesDto = _overheadCostScheduleQueryDomainService.GetManagedDefines(projectId, item.Id);
                if (managedDefinesDto != null)
                {
                    foreach (var managedDefine in managedDefinesDto.ManagedDefines)
                    {
                        CheckManagedDefineLinkDetails(managedDefine.Name, managedDefine.Value, managedDefine.SpreadsheetNamedReference, managedDefine.SpreadsheetId, item.Id, item.CostEstimateId, ManagedDefinesArea.OverheadCostItemCostEstimate);
                    }
                }
            }

            // Group resources have no quantity filter and no null check; the defines are read
            // straight from each resource's cost estimate.
            foreach (var resource in _resourceScheduleRepository.GetForRead(projectId).GetResourcesOfType<IUpdatableGroupResource>())
            {
                foreach (var managedDefine in resource.CostEstimate.ManagedDefines.Defines)
                {
                    // The resource id is the entity and its cost estimate id is the child.
                    CheckManagedDefineLinkDetails(managedDefine.Name, managedDefine.Value, managedDefine.SpreadsheetNamedReference, managedDefine.SpreadsheetId, resource.Id, resource.CostEstimate.Id, ManagedDefinesArea.GroupResourceCostEstimate);
                }
            }

            // Templates are kept only if at least one define is linked; the inner loop still
            // visits every define, and unlinked ones return early in
            // CheckManagedDefineLinkDetails.
            foreach (var resourceCalculationTemplate in _resourceCalcTemplatesRepository.GetForRead(projectId).Items.Where(i => i.CalculationSheet.ManagedDefines.Defines.Any(d => d.SpreadsheetId != Guid.Empty)).ToArray())
            {
                foreach (var managedDefine in resourceCalculationTemplate.CalculationSheet.ManagedDefines.Defines)
                {
                    // Resource calculation templates have no child cost estimate here, so
                    // Guid.Empty is passed as the child id.
                    CheckManagedDefineLinkDetails(managedDefine.Name, managedDefine.Value, managedDefine.SpreadsheetNamedReference, managedDefine.SpreadsheetId, resourceCalculationTemplate.Id, Guid.Empty, ManagedDefinesArea.ResourceCalcSheetTemplate);
                }
            }

            // Messages follow the enumeration order of ItemsById.Values. This affects only the
            // order of messages in the list, not which messages are produced.
            foreach (var matrix in _matricesRepository.GetForRead(projectId).ItemsById.Values)
            {
                // Every cost estimate template in every matrix is checked, with no filter on the
                // templates.
                foreach (var item in matrix.MatrixCostEstimateTemplateList.Items)
                {
                    foreach (var managedDefine in item.CostEstimate.ManagedDefines.Defines)
                    {
                        // For matrix templates the matrix id is passed as the entity and the
                        // template item id as the child.
                        CheckManagedDefineLinkDetails(managedDefine.Name, managedDefine.Value, managedDefine.SpreadsheetNamedReference, managedDefine.SpreadsheetId, item.MatrixId, item.Id, ManagedDefinesArea.MatrixItemCostEstimate);
                    }
                }
            }

            // Each comparison's subcontractors are visited in turn, first the subcontractor's own
            // estimate, then each of its items.
            foreach (var subcontractorComparison in _subcontractorComparisonRepository.GetForRead(projectId).Comparisons)
            {
                foreach (var subcontractor in subcontractorComparison.Subcontractors)
                {
                    foreach (var managedDefine in subcontractor.CostEstimate.ManagedDefines.Defines)
                    {
                        // Defines on a subcontractor's own cost estimate and those on each of its
                        // items are reported under different areas, so each reaches its own
                        // message type.
                        CheckManagedDefineLinkDetails(managedDefine.Name, managedDefine.Value, managedDefine.SpreadsheetNamedReference, managedDefine.SpreadsheetId, subcontractor.Id, subcontractor.CostEstimate.Id, ManagedDefinesArea.SubcontractorIndependentCostEstimate);
                    }

                    foreach (var item in subcontractor.Items)
                    {
                        foreach (var managedDefine in item.CostEstimate.ManagedDefines.Defines)
                        {
                            // The entity id is the subcontractor, while the child id is the
                            // comparison item id rather than the item's cost estimate id.
                            CheckManagedDefineLinkDetails(managedDefine.Name, managedDefine.Value, managedDefine.SpreadsheetNamedReference, managedDefine.SpreadsheetId, subcontractor.Id, item.SubcontractorComparisonItemId, ManagedDefinesArea.SubcontractorItemCostEstimate);
                        }
                    }
                }
            }

            // Each quoter's independent cost estimate is checked. The quoter id is the entity and
            // the estimate id is the child.
            foreach (var quotationComparison in _quotationComparisonControllerService.GetForRead(projectId))
            {
                foreach (var quoter in quotationComparison.QuoterList.Quoters)
                {
                    foreach (var managedDefine in quoter.IndependentCostEstimate.ManagedDefines.Defines)
                    {
                        CheckManagedDefineLinkDetails(managedDefine.Name, managedDefine.Value, managedDefine.SpreadsheetNamedReference, managedDefine.SpreadsheetId, quoter.Id, quoter.IndependentCostEstimate.Id, ManagedDefinesArea.QuotationComparisonCostEstimate);
                    }
                }
            }

            // Replace the messages of this project source with those in our local list
            _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectId, ProjectMessageSource.ManagedDefinesMetadata, _projectMessages.ToArray());
        }

        /// <summary>
        /// Returns true as soon as any define in the given areas links to one of the listed
        /// spreadsheet ids, in the same area order as the check; returns false for an empty id
        /// list. Unlike the check, it does not need the attachments or their named cells.
        /// </summary>
        public bool DoManagedDefinesReferenceSpreadsheets(Guid projectId, List<Guid> spreadsheetIds)
        {
            // Uses the same quantity filter as the check, so a define linked on an item without a
            // quantity is not counted here either.
            foreach (var item in _directCostScheduleQueryDomainService.GetDirectCostSchedule(projectId).Items.Where(i => i.Quantity.HasValue).ToArray())
            {
                var managedDefinesDto = _directCostScheduleQueryDomainService.GetManagedDefines(projectId, item.Id);
                if (managedDefinesDto != null)
                {
                    // Filtering out unlinked defines first matters when the caller's list contains
                    // Guid.Empty: without it, every unlinked define would count as a reference. If
                    // spreadsheetIds is null, Any throws ArgumentNullException, but only once a
                    // linked define is reached; a project with no linked defines returns false
                    // instead.
                    foreach (var managedDefine in managedDefinesDto.ManagedDefines.Where(md => md.SpreadsheetId != Guid.Empty).ToArray())
                    {
                        // A linear scan over the id list for each linked define; with n defines
                        // and m ids this costs n × m comparisons.
                        if (spreadsheetIds.Any(id => managedDefine.SpreadsheetId == id))
                        {
                            // The early return also skips loading the later areas. For example, a
                            // match among direct cost items means the overhead, resource,
                            // template, matrix, subcontractor and quotation sources are never
                            // queried.
                            return true;
                        }
                    }
                }
            }

            // Overhead items come next, with the same quantity filter, null handling and
            // linked-only filter.
            foreach (var item in _overheadCostScheduleQueryDomainService.GetOverheadCostSchedule(projectId).Items.Where(i => i.Quantity.HasValue).ToArray())
            {
                var managedDefinesDto = _overheadCostScheduleQueryDomainService.GetManagedDefines(projectId, item.Id);
                if (managedDefinesDto != null)
                {
                    foreach (var managedDefine in managedDefinesDto.ManagedDefines.Where(md => md.SpreadsheetId != Guid.Empty).ToArray())
                    {
                        if (spreadsheetIds.Any(id => managedDefine.SpreadsheetId == id))
                        {
                            return true;
                        }
                    }
                }
            }

            // Group resource defines are compared without a quantity filter, as in the check.
            foreach (var resource in _resourceScheduleRepository.GetForRead(projectId).GetResourcesOfType<IUpdatableGroupResource>())
            {
                foreach (var managedDefine in resource.CostEstimate.ManagedDefines.Defines.Where(md => md.SpreadsheetId != Guid.Empty).ToArray())
                {
                    if (spreadsheetIds.Any(id => managedDefine.SpreadsheetId == id))
                    {
                        return true;
                    }
                }
            }

            // The outer filter and the inner Where both test for a linked spreadsheet; the inner
            // one alone decides which defines are compared.
            foreach (var resourceCalculationTemplate in _resourceCalcTemplatesRepository.GetForRead(projectId).Items.Where(i => i.CalculationSheet.ManagedDefines.Defines.Any(d => d.SpreadsheetId != Guid.Empty)).ToArray())
            {
                foreach (var managedDefine in resourceCalculationTemplate.CalculationSheet.ManagedDefines.Defines.Where(md => md.SpreadsheetId != Guid.Empty).ToArray())
                {
                    if (spreadsheetIds.Any(id => managedDefine.SpreadsheetId == id))
                    {
                        return true;
                    }
                }
            }

            // Every template of every matrix is searched, including those on which no define is
            // linked.
            foreach (var matrix in _matricesRepository.GetForRead(projectId).ItemsById.Values)
            {
                foreach (var item in matrix.MatrixCostEstimateTemplateList.Items)
                {
                    foreach (var managedDefine in item.CostEstimate.ManagedDefines.Defines.Where(md => md.SpreadsheetId != Guid.Empty).ToArray())
                    {
                        if (spreadsheetIds.Any(id => managedDefine.SpreadsheetId == id))
                        {
                            return true;
                        }
                    }
                }
            }

            // Both the subcontractor's own estimate and each of its items are searched before
            // moving to the next subcontractor.
            foreach (var subcontractorComparison in _subcontractorComparisonRepository.GetForRead(projectId).Comparisons)
            {
                foreach (var subcontractor in subcontractorComparison.Subcontractors)
                {
                    foreach (var managedDefine in subcontractor.CostEstimate.ManagedDefines.Defines.Where(md => md.SpreadsheetId != Guid.Empty).ToArray())
                    {
                        if (spreadsheetIds.Any(id => managedDefine.SpreadsheetId == id))
                        {
                            return true;
                        }
                    }

                    foreach (var item in subcontractor.Items)
                    {
                        foreach (var managedDefine in item.CostEstimate.ManagedDefines.Defines.Where(md => md.SpreadsheetId != Guid.Empty).ToArray())
                        {
                            if (spreadsheetIds.Any(id => managedDefine.SpreadsheetId == id))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            // Quotation comparisons are the last area, so a match found only here needs every
            // earlier area to be walked first.
            foreach (var quotationComparison in _quotationComparisonControllerService.GetForRead(projectId))
            {
                foreach (var quoter in quotationComparison.QuoterList.Quoters)
                {
                    foreach (var managedDefine in quoter.IndependentCostEstimate.ManagedDefines.Defines.Where(md => md.SpreadsheetId != Guid.Empty).ToArray())
                    {
                        if (spreadsheetIds.Any(id => managedDefine.SpreadsheetId == id))
                        {
                            return true;
                        }
                    }
                }
            }

            // Reached only when no linked define in any of the eight areas has an id in the list.
            // This includes an empty list and a project with no linked defines.
            return false;
        }

        /// <summary>
        /// Lists every linked define whose spreadsheet id is in the given list, grouped by area,
        /// with the names and ids needed to locate it. No value comparison is made, and an area
        /// with no matches returns an empty list, never null.
        /// </summary>
        public SpreadsheetLinkedManagedDefinesResponse GetLinkedManagedDefineInformation(Guid projectId, List<Guid> spreadsheetIds)
        {
            // One list per area, created up front, so every property of the response is a list
            // even when nothing matches.
            List<DirectCostManagedDefineDto> directCostManagedDefineDtos = new List<DirectCostManagedDefineDto>();
            List<OverheadCostManagedDefineDto> overheadCostManagedDefineDtos = new List<OverheadCostManagedDefineDto>();
            List<GroupResourceManagedDefineDto> groupResourceManagedDefineDtos = new List<GroupResourceManagedDefineDto>();
            List<QuotationComparisonManagedDefineDto> quotationComparisonManagedDefineDtos = new List<QuotationComparisonManagedDefineDto>();
            List<SubcontractorItemManagedDefineDto> subcontractorItemManagedDefineDtos = new List<SubcontractorItemManagedDefineDto>();
            List<SubcontractorIndependentManagedDefineDto> subcontractorIndependentManagedDefineDtos = new List<SubcontractorIndependentManagedDefineDto>();
            List<MatrixItemManagedDefineDto> matrixItemManagedDefineDtos = new List<MatrixItemManagedDefineDto>();
            List<ResourceCalculationSheetManagedDefineDto> resourceCalculationSheetManagedDefineDtos = new List<ResourceCalculationSheetManagedDefineDto>();

            // The quantity filter applies here too, so a define on an unquantified item is not
            // listed even if it is linked to one of the given spreadsheets.
            foreach (var item in _directCostScheduleQueryDomainService.GetDirectCostSchedule(projectId).Items.Where(i => i.Quantity.HasValue).ToArray())
            {
                var managedDefinesDto = _directCostScheduleQueryDomainService.GetManagedDefines(projectId, item.Id);
                if (managedDefinesDto != null)
                {
                    foreach (var managedDefine in managedDefinesDto.ManagedDefines.Where(md => md.SpreadsheetId != Guid.Empty).ToArray())
                    {
                        // Any stops at the first equal id, so repeated ids in spreadsheetIds still
                        // add each define once. For example, ids [A, A] and one define linked to A
                        // give one DTO.
                        if (spreadsheetIds.Any(id => managedDefine.SpreadsheetId == id))
                        {
                            // Direct cost entries carry the item's line number with its ids, so
                            // the define can be located in the schedule.
                            directCostManagedDefineDtos.Add(new DirectCostManagedDefineDto
                            {
                                Id = item.Id,
                                CostEstimateId = item.CostEstimateId,
                                LineNumber = item.LineNumber,
                                ManagedDefineName = managedDefine.Name,
                                NamedCell = managedDefine.SpreadsheetNamedReference,
                                SpreadsheetId = managedDefine.SpreadsheetId,
                                ManagedDefineValue = managedDefine.Value
                            });
                        }
                    }
                }
            }

            foreach (var item in _overheadCostScheduleQueryDomainService.GetOverheadCostSchedule(projectId).Items.Where(i => i.Quantity.HasValue).ToArray())
            {
                var managedDefinesDto = _overheadCostScheduleQueryDomainService.GetManagedDefines(projectId, item.Id);
                if (managedDefinesDto != null)
                {
                    foreach (var managedDefine in managedDefinesDto.ManagedDefines.Where(md => md.SpreadsheetId != Guid.Empty).ToArray())
                    {
                        if (spreadsheetIds.Any(id => managedDefine.SpreadsheetId == id))
                        {
                            // Overhead entries use the same fields as direct cost entries,
                            // including the line number.
                            overheadCostManagedDefineDtos.Add(new OverheadCostManagedDefineDto
                            {
                                Id = item.Id,
                                CostEstimateId = item.CostEstimateId,
                                LineNumber = item.LineNumber,
                                ManagedDefineName = managedDefine.Name,
                                NamedCell = managedDefine.SpreadsheetNamedReference,
                                SpreadsheetId = managedDefine.SpreadsheetId,
                                ManagedDefineValue = managedDefine.Value
                            });
                        }
                    }
                }
            }

            foreach (var resource in _resourceScheduleRepository.GetForRead(projectId).GetResourcesOfType<IUpdatableGroupResource>())
            {
                foreach (var managedDefine in resource.CostEstimate.ManagedDefines.Defines.Where(md => md.SpreadsheetId != Guid.Empty).ToArray())
                {
                    if (spreadsheetIds.Any(id => managedDefine.SpreadsheetId == id))
                    {
                        // Group resources have no line number, so the resource name is carried
                        // instead.
                        groupResourceManagedDefineDtos.Add(new GroupResourceManagedDefineDto
                        {
                            Id = resource.Id,
                            CostEstimateId = resource.CostEstimate.Id,
                            Name = resource.Name,
                            ManagedDefineName = managedDefine.Name,
                            SpreadsheetId = managedDefine.SpreadsheetId,
                            NamedCell = managedDefine.SpreadsheetNamedReference,
                            ManagedDefineValue = managedDefine.Value
                        });
                    }
                }
            }

            foreach (var resourceCalculationTemplate in _resourceCalcTemplatesRepository.GetForRead(projectId).Items.Where(i => i.CalculationSheet.ManagedDefines.Defines.Any(d => d.SpreadsheetId != Guid.Empty)).ToArray())
            {
                foreach (var managedDefine in resourceCalculationTemplate.CalculationSheet.ManagedDefines.Defines.Where(md => md.SpreadsheetId != Guid.Empty).ToArray())
                {
                    if (spreadsheetIds.Any(id => managedDefine.SpreadsheetId == id))
                    {
                        // CalculationSheetId and TemplateId are both set from the template's own
                        // Id, and the template's name fills CalculationSheetName.
                        resourceCalculationSheetManagedDefineDtos.Add(new ResourceCalculationSheetManagedDefineDto
                        {
                            CalculationSheetId = resourceCalculationTemplate.Id,
                            TemplateId = resourceCalculationTemplate.Id,
                            CalculationSheetName = resourceCalculationTemplate.Name,
                            ManagedDefineName = managedDefine.Name,
                            ManagedDefineValue = managedDefine.Value,
                            SpreadsheetId = managedDefine.SpreadsheetId,
                            NamedCell = managedDefine.SpreadsheetNamedReference
                        });
                    }
                }
            }

            foreach (var matrix in _matricesRepository.GetForRead(projectId).ItemsById.Values)
            {
                foreach (var item in matrix.MatrixCostEstimateTemplateList.Items)
                {
                    foreach (var managedDefine in item.CostEstimate.ManagedDefines.Defines.Where(md => md.SpreadsheetId != Guid.Empty).ToArray())
                    {
                        if (spreadsheetIds.Any(id => managedDefine.SpreadsheetId == id))
                        {
                            // The matrix id and name come from the outer matrix, and the template
                            // id and name from the item being walked.
                            matrixItemManagedDefineDtos.Add(new MatrixItemManagedDefineDto
                            {
                                MatrixId = matrix.Id,
                                MatrixName = matrix.Name,
                                CostEstimateTemplateId = item.Id,
                                CostEstimateTemplateName = item.Name,
                                ManagedDefineName = managedDefine.Name,
                                SpreadsheetId = managedDefine.SpreadsheetId,
                                NamedCell = managedDefine.SpreadsheetNamedReference,
                                ManagedDefineValue = managedDefine.Value
                            });
                        }
                    }
                }
            }

            foreach (var subcontractorComparison in _subcontractorComparisonRepository.GetForRead(projectId).Comparisons)
            {
                foreach (var subcontractor in subcontractorComparison.Subcontractors)
                {
                    foreach (var managedDefine in subcontractor.CostEstimate.ManagedDefines.Defines.Where(md => md.SpreadsheetId != Guid.Empty).ToArray())
                    {
                        if (spreadsheetIds.Any(id => managedDefine.SpreadsheetId == id))
                        {
                            // Independent subcontractor entries name both the comparison and the
                            // subcontractor, so a caller can group results by comparison.
                            subcontractorIndependentManagedDefineDtos.Add(new SubcontractorIndependentManagedDefineDto
                            {
                                SubcontractorComparisonId = subcontractorComparison.Id,
                                SubcontractorComparisonName = subcontractorComparison.Name,
                                SubcontractorId = subcontractor.Id,
                                SubcontractorName = subcontractor.Name,
                                ManagedDefineName = managedDefine.Name,
                                ManagedDefineValue = managedDefine.Value,
                                SpreadsheetId = managedDefine.SpreadsheetId,
                                NamedCell = managedDefine.SpreadsheetNamedReference
                            });
                        }
                    }

                    // Item-level defines are listed in their own list, separate from the
                    // subcontractor's own estimate.
                    foreach (var item in subcontractor.Items)
                    {
                        foreach (var managedDefine in item.CostEstimate.ManagedDefines.Defines.Where(md => md.SpreadsheetId != Guid.Empty).ToArray())
                        {
                            if (spreadsheetIds.Any(id => managedDefine.SpreadsheetId == id))
                            {
                                // This DTO carries the comparison name but not the comparison id,
                                // unlike the independent subcontractor DTO above.
                                subcontractorItemManagedDefineDtos.Add(new SubcontractorItemManagedDefineDto
                                {
                                    SubcontractorComparisonItemId = item.SubcontractorComparisonItemId,
                                    SubcontractorComparisonName = subcontractorComparison.Name,
                                    SubcontractorId = subcontractor.Id,
                                    SubcontractorName = subcontractor.Name,
                                    ManagedDefineName = managedDefine.Name,
                                    ManagedDefineValue = managedDefine.Value,
                                    SpreadsheetId = managedDefine.SpreadsheetId,
                                    NamedCell = managedDefine.SpreadsheetNamedReference
                                });
                            }
                        }
                    }
                }
            }

            foreach (var quotationComparison in _quotationComparisonControllerService.GetForRead(projectId))
            {
                foreach (var quoter in quotationComparison.QuoterList.Quoters)
                {
                    foreach (var managedDefine in quoter.IndependentCostEstimate.ManagedDefines.Defines.Where(md => md.SpreadsheetId != Guid.Empty).ToArray())
                    {
                        if (spreadsheetIds.Any(id => managedDefine.SpreadsheetId == id))
                        {
                            // Quotation entries identify both the comparison and the quoter, with
                            // their names for display.
                            quotationComparisonManagedDefineDtos.Add(new QuotationComparisonManagedDefineDto
                            {
                                QuotationComparisonId = quotationComparison.Id,
                                QuotationComparisonName = quotationComparison.Name,
                                QuoterId = quoter.Id,
                                QuoterName = quoter.Name,
                                ManagedDefineName = managedDefine.Name,
                                ManagedDefineValue = managedDefine.Value,
                                SpreadsheetId = managedDefine.SpreadsheetId,
                                NamedCell = managedDefine.SpreadsheetNamedReference
                            });
                        }
                    }
                }
            }

            // Each list is handed over as built; areas are kept apart rather than merged, and an
            // area with no matches gives an empty list.
            return new SpreadsheetLinkedManagedDefinesResponse
            {
                DirectCostManagedDefines = directCostManagedDefineDtos,
                OverheadCostManagedDefines = overheadCostManagedDefineDtos,
                GroupResourceManagedDefines = groupResourceManagedDefineDtos,
                QuotationComparisonManagedDefines = quotationComparisonManagedDefineDtos,
                SubcontractorIndependentManagedDefines = subcontractorIndependentManagedDefineDtos,
                SubcontractorItemManagedDefines = subcontractorItemManagedDefineDtos,
                MatrixItemManagedDefines = matrixItemManagedDefineDtos,
                ResourceCalculationSheetManagedDefines = resourceCalculationSheetManagedDefineDtos
            };
        }

        /// <summary>
        /// Adds at most one message per define: missing cell or differing value, never both. The
        /// entity and child ids are passed through unchanged into the message so it can point back
        /// to where the define lives.
        /// </summary>
        private void CheckManagedDefineLinkDetails(string defineName, decimal defineValue, string namedReference, Guid spreadsheetId, Guid entityId, Guid childEntityId, ManagedDefinesArea area)
        {
            // A define with an empty spreadsheet id is not linked to any spreadsheet and produces
            // no message of either kind.
            if (spreadsheetId == Guid.Empty)
            {
                return;
            }

            // Check that the spreadsheet named reference is valid in the attachment associated to the spreadsheet ID 
            if (!_spreadsheetValuesByNamedCellReferenceBySpreadsheetId.ContainsKey(spreadsheetId) || !_spreadsheetValuesByNamedCellReferenceBySpreadsheetId[spreadsheetId].ContainsKey(namedReference))
            {
                // Both failure cases give the same missing-cell message: no attachment with this
                // spreadsheet id in the project, or an attachment without this named cell. If
                // namedReference is null while the attachment exists, ContainsKey throws
                // ArgumentNullException, which stops the check before any messages are replaced.
                _projectMessages.Add(GenerateMissingSpreadsheetProjectMessage(defineName, defineValue, namedReference, entityId, childEntityId, area));
                // Returning here keeps the indexer lookup below from running on a missing key,
                // where it would throw KeyNotFoundException.
                return;
            }

            // Safe to index directly because both keys were confirmed just above.
            var spreadsheetNamedCellValue = _spreadsheetValuesByNamedCellReferenceBySpreadsheetId[spreadsheetId][namedReference];
            // Calvetro decimal comparison with no tolerance, and decimal equality ignores trailing
            // zeros, so 1.50 and 1.5 match but 1.5000001 and 1.5 do not. For example, a define of
            // 12.5 linked to a cell holding 12.75 yields one out-of-sync message carrying both
            // values.
            if (defineValue != spreadsheetNamedCellValue)
            {
                // The message gets the cell value as well as the define value; equal values add
                // nothing, so a define in sync leaves no trace.
                _projectMessages.Add(GenerateOutOfSyncProjectMessage(defineName, defineValue, namedReference, spreadsheetNamedCellValue, entityId, childEntityId, area));
            }
        }

        /// <summary>
        /// Maps each area to its missing-named-cell message type; an area without a case throws
        /// ArgumentOutOfRangeException, so adding an area to the enum also needs a case here and in
        /// GenerateOutOfSyncProjectMessage.
        /// </summary>
        private ManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage GenerateMissingSpreadsheetProjectMessage(string defineName, decimal defineValue, string namedReference, Guid entityId, Guid childEntityId, ManagedDefinesArea area)
        {
            // Each area gets its own message type, built with the same five arguments. The entity
            // and child ids pass through unchanged, with the meaning each call site gave them.
            switch (area)
            {
                case ManagedDefinesArea.DirectCostItemCostEstimate:
                    return new DirectCostManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(defineName, defineValue, namedReference, entityId, childEntityId);
                case ManagedDefinesArea.OverheadCostItemCostEstimate:
                    return new OverheadCostManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(defineName, defineValue, namedReference, entityId, childEntityId);
                case ManagedDefinesArea.GroupResourceCostEstimate:
                    return new GroupResourceManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(defineName, defineValue, namedReference, entityId, childEntityId);
                case ManagedDefinesArea.MatrixItemCostEstimate:
                    // Here entityId is the matrix id and childEntityId the template item id, as
                    // passed by the matrix loop.
                    return new MatrixItemManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(defineName, defineValue, namedReference, entityId, childEntityId);
                case ManagedDefinesArea.QuotationComparisonCostEstimate:
                    return new QuotationComparisonManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(defineName, defineValue, namedReference, entityId, childEntityId);
                case ManagedDefinesArea.SubcontractorItemCostEstimate:
                    // For subcontractor items, childEntityId is the comparison item id rather than
                    // a cost estimate id.
                    return new SubcontractorItemManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(defineName, defineValue, namedReference, entityId, childEntityId);
                case ManagedDefinesArea.SubcontractorIndependentCostEstimate:
                    return new SubcontractorIndependentManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(defineName, defineValue, namedReference, entityId, childEntityId);
                case ManagedDefinesArea.ResourceCalcSheetTemplate:
                    // The only caller passes Guid.Empty as the child id for this area, so these
                    // messages identify the template alone.
                    return new ResourceCalculationSheetManagedDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(defineName, defineValue, namedReference, entityId, childEntityId);
                default:
                    // Thrown during the walk, after some messages may have been collected. The
                    // replace call at the end of the check is then never reached, so the project's
                    // existing messages stay as they were.
                    throw new ArgumentOutOfRangeException("area");
            }
        }

        /// <summary>
        /// Same area mapping as the missing-cell factory, but the message also carries the
        /// spreadsheet value so both sides of the mismatch can be shown.
        /// </summary>
        private ManagedDefineValueOutOfSyncProjectMessage GenerateOutOfSyncProjectMessage(string defineName, decimal defineValue, string namedReference, decimal spreadsheetValue, Guid entityId, Guid childEntityId, ManagedDefinesArea area)
        {
            // Uses the same area-to-message mapping as the missing-cell factory, and the same
            // entity and child id meanings, but each message also takes the spreadsheet value.
            switch (area)
            {
                case ManagedDefinesArea.DirectCostItemCostEstimate:
                    return new DirectCostManagedDefineValueOutOfSyncProjectMessage(defineName, defineValue, namedReference, spreadsheetValue, entityId, childEntityId);
                case ManagedDefinesArea.OverheadCostItemCostEstimate:
                    return new OverheadCostManagedDefineValueOutOfSyncProjectMessage(defineName, defineValue, namedReference, spreadsheetValue, entityId, childEntityId);
                case ManagedDefinesArea.GroupResourceCostEstimate:
                    return new GroupResourceManagedDefineValueOutOfSyncProjectMessage(defineName, defineValue, namedReference, spreadsheetValue, entityId, childEntityId);
                case ManagedDefinesArea.MatrixItemCostEstimate:
                    return new MatrixItemManagedDefineValueOutOfSyncProjectMessage(defineName, defineValue, namedReference, spreadsheetValue, entityId, childEntityId);
                case ManagedDefinesArea.QuotationComparisonCostEstimate:
                    return new QuotationComparisonManagedDefineValueOutOfSyncProjectMessage(defineName, defineValue, namedReference, spreadsheetValue, entityId, childEntityId);
                case ManagedDefinesArea.SubcontractorItemCostEstimate:
                    return new SubcontractorItemManagedDefineValueOutOfSyncProjectMessage(defineName, defineValue, namedReference, spreadsheetValue, entityId, childEntityId);
                case ManagedDefinesArea.SubcontractorIndependentCostEstimate:
                    return new SubcontractorIndependentManagedDefineValueOutOfSyncProjectMessage(defineName, defineValue, namedReference, spreadsheetValue, entityId, childEntityId);
                case ManagedDefinesArea.ResourceCalcSheetTemplate:
                    return new ResourceCalculationSheetManagedDefineValueOutOfSyncProjectMessage(defineName, defineValue, namedReference, spreadsheetValue, entityId, childEntityId);
                default:
                    // An area with no case here throws only when an out-of-sync value is found, so
                    // an area missing from one factory fails only for that kind of result.
                    throw new ArgumentOutOfRangeException("area");
            }
        }
    }
}
