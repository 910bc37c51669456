/*
 * Removes every reference to one spreadsheet from the managed define lists held across a project:
 * direct and overhead cost schedule items, group resources, resource calculation templates, matrix
 * cost estimate templates, subcontractor estimates and their items, and quoters in quotation
 * comparisons. RemoveSpreadsheetLinks is the only public entry point. It loads each area in turn
 * and hands each owner's defines to a private helper, which either saves a cleared list through
 * that area's update service or returns without saving. Cost schedule DTOs are edited in place,
 * while every other area is copied into a new ManagedDefineListDto by
 * ConvertToListDtoWithoutSpreadsheetLinks. The only state is the injected services, set once in
 * the constructor, and each save is independent of the others.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Controller;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimate;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Clears every link to one spreadsheet from the managed defines of each cost area of a project
    /// and saves only the areas that actually referenced it.
    /// </summary>
    public class
        ManagedDefineLinksUpdateDomainService : DomainService, IManagedDefineLinksUpdateDomainService
    {
        /// <summary>
        /// Reads the direct cost schedule and each item's managed defines; the matching update
        /// service below writes them back.
        /// </summary>
        private readonly IDirectCostScheduleQueryDomainService _directCostScheduleQueryDomainService;

        private readonly IDirectCostScheduleItemUpdateDomainService
            _directCostScheduleItemUpdateDomainService;

        private readonly IOverheadCostScheduleQueryDomainService _overheadCostScheduleQueryDomainService;

        private readonly IOverheadCostScheduleItemUpdateDomainService
            _overheadCostScheduleItemUpdateDomainService;

        /// <summary>
        /// Repositories here are only read, through GetForRead, to find owners and their defines;
        /// every write goes through the paired update service.
        /// </summary>
        private readonly IMatricesRepository _matricesRepository;

        private readonly IMatrixCostEstimateTemplateUpdateDomainService
            _matrixCostEstimateTemplateUpdateDomainService;

        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;

        private readonly ISubcontractorComparisonUpdateDomainService
            _subcontractorComparisonUpdateDomainService;

        /// <summary>
        /// Used only to load the quotation comparisons, which expose domain model defines rather
        /// than the interfaces the other areas use.
        /// </summary>
        private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;

        private readonly IQuotationComparisonUpdateDomainService _quotationComparisonUpdateDomainService;

        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IResourceUpdateDomainService _resourceUpdateDomainService;

        private readonly IResourceCalculationTemplatesRepository _resourceCalcTemplatesRepository;

        private readonly IResourceCalculationTemplateUpdateDomainService
            _resourceCalculationTemplateUpdateDomainService;

        /// <summary>
        /// Stores each dependency as given, with no null checks, so a missing registration surfaces
        /// only when RemoveSpreadsheetLinks first uses that service.
        /// </summary>
        public ManagedDefineLinksUpdateDomainService(
            IDirectCostScheduleQueryDomainService directCostScheduleQueryDomainService,
            IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService,
            IOverheadCostScheduleQueryDomainService overheadCostScheduleQueryDomainService,
            IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService,
            IMatricesRepository matricesRepository,
            IMatrixCostEstimateTemplateUpdateDomainService matrixCostEstimateTemplateUpdateDomainService,
            ISubcontractorComparisonRepository subcontractorComparisonRepository,
            ISubcontractorComparisonUpdateDomainService subcontractorComparisonUpdateDomainService,
            IQuotationComparisonControllerService quotationComparisonControllerService,
            IQuotationComparisonUpdateDomainService quotationComparisonUpdateDomainService,
            IResourceScheduleRepository resourceScheduleRepository,
            IResourceUpdateDomainService resourceUpdateDomainService,
            IResourceCalculationTemplatesRepository resourceCalcTemplatesRepository,
            IResourceCalculationTemplateUpdateDomainService resourceCalculationTemplateUpdateDomainService)
        {
            this._directCostScheduleQueryDomainService = directCostScheduleQueryDomainService;
            this._directCostScheduleItemUpdateDomainService = directCostScheduleItemUpdateDomainService;
            this._overheadCostScheduleQueryDomainService = overheadCostScheduleQueryDomainService;
            this._overheadCostScheduleItemUpdateDomainService = overheadCostScheduleItemUpdateDomainService;
            this._matricesRepository = matricesRepository;
            this._matrixCostEstimateTemplateUpdateDomainService = matrixCostEstimateTemplateUpdateDomainService;
            this._subcontractorComparisonRepository = subcontractorComparisonRepository;
            this._subcontractorComparisonUpdateDomainService = subcontractorComparisonUpdateDomainService;
            this._quotationComparisonControllerService = quotationComparisonControllerService;
            this._quotationComparisonUpdateDomainService = quotationComparisonUpdateDomainService;
            this._resourceScheduleRepository = resourceScheduleRepository;
            this._resourceUpdateDomainService = resourceUpdateDomainService;
            this._resourceCalcTemplatesRepository = resourceCalcTemplatesRepository;
            this._resourceCalculationTemplateUpdateDomainService =
                resourceCalculationTemplateUpdateDomainService;
        }

        /// <summary>
        /// projectId scopes every load, and spreadsheetId is compared with each define's
        /// SpreadsheetId. Areas are processed in a fixed order (direct cost, overhead, group
        /// resources, calculation templates, matrices, subcontractors, quoters), and each owner is
        /// saved on its own, so an exception partway leaves earlier areas already saved.
        /// </summary>
        public void RemoveSpreadsheetLinks(Guid projectId, Guid spreadsheetId)
        {
            // Only items with a quantity are visited; items whose Quantity is null are never
            // cleared here.
            var directCostItems = this._directCostScheduleQueryDomainService
                .GetDirectCostSchedule(projectId).Items.Where(i => i.Quantity != null).ToArray();
            // Defines are fetched per item by its id, so there is one query per schedule item that
            // has a quantity.
            foreach (var item in directCostItems)
            {
                var managedDefines =
                    this._directCostScheduleQueryDomainService.GetManagedDefines(projectId, item.Id);
                // Items without managed defines are skipped, so no empty list is ever saved.
                if (managedDefines == null || managedDefines.ManagedDefines.IsNullOrEmpty())
                {
                    continue;
                }

                // The DTO returned by the query service is passed on and may be changed in place
                // before it is saved.
                this.RemoveDirectCostScheduleSpreadsheetLinksFromManagedDefines(managedDefines, projectId,
                    spreadsheetId, item.Id);
            }

            // Same pattern as the direct cost schedule, using the overhead query and update
            // services.
            var overheadCostItems = this._overheadCostScheduleQueryDomainService
                .GetOverheadCostSchedule(projectId).Items.Where(i => i.Quantity != null).ToArray();
            foreach (var item in overheadCostItems)
            {
                var managedDefines =
                    this._overheadCostScheduleQueryDomainService.GetManagedDefines(projectId, item.Id);
                if (managedDefines == null || managedDefines.ManagedDefines.IsNullOrEmpty())
                {
                    continue;
                }

                this.RemoveOverheadCostScheduleSpreadsheetLinksFromManagedDefines(managedDefines, projectId,
                    spreadsheetId, item.Id);
            }

            // Read-only loads are used everywhere; each change goes through the matching update
            // service, which does its own write, never through these instances.
            var resourceGroups = this._resourceScheduleRepository
                .GetForRead(projectId, false)
                .GetResourcesOfType<IUpdatableGroupResource>().ToArray();
            // Only resources that implement IUpdatableGroupResource are visited; other resource
            // types in the schedule keep their links.
            foreach (var group in resourceGroups)
            {
                // The group's defines are passed as loaded; the helper copies them into a new DTO,
                // so this read-only instance is never changed.
                this.RemoveGroupResourceSpreadsheetLinksFromManagedDefines(group.CostEstimate.ManagedDefines,
                    projectId, spreadsheetId, group.Id);
            }

            // This pre-filter keeps only templates holding some spreadsheet link at all; the
            // target spreadsheet is checked again in the conversion.
            var templates = this._resourceCalcTemplatesRepository.GetForRead(projectId, false).Items
                .Where(i => i.CalculationSheet.ManagedDefines.Defines
                    .Any(d => d.SpreadsheetId != Guid.Empty))
                .ToArray();
            // Templates without any spreadsheet link were filtered out above, so each one here
            // holds at least one link, though possibly to a different spreadsheet.
            foreach (var template in templates)
            {
                this.RemoveCalculationSheetSpreadsheetLinksFromManagedDefines(
                    template.CalculationSheet.ManagedDefines, projectId, spreadsheetId, template.Id);
            }

            // Every matrix in the project is visited, whatever its templates contain; the
            // per-template helper decides whether anything is saved.
            var matrices = this._matricesRepository.GetForRead(projectId, false).ItemsById.Values;
            // Flattens to one matrix and template pair per template, since saving needs both the
            // matrix id and the template id.
            var matrixItems = matrices.SelectMany(matrix => matrix.MatrixCostEstimateTemplateList.Items,
                (matrix, template) => (Matrix: matrix, Template: template)).ToList();
            // One call per matrix and template pair; a matrix with three templates produces three
            // independent checks and at most three saves.
            foreach (var matrixItem in matrixItems)
            {
                this.RemoveMatrixItemSpreadsheetLinksFromManagedDefines(
                    matrixItem.Template.CostEstimate.ManagedDefines, projectId, spreadsheetId,
                    matrixItem.Matrix.Id, matrixItem.Template.Id);
            }

            // Each comparison is walked down to its subcontractors and their items, and the
            // comparison id is carried along because every save needs it.
            var subcontractors = this._subcontractorComparisonRepository.GetForRead(projectId, false)
                .Comparisons.ToArray();
            foreach (var comparison in subcontractors)
            {
                // Each subcontractor has one estimate-level check and then one check per item, so
                // a subcontractor with two items gets up to three saves.
                foreach (var subcontractor in comparison.Subcontractors)
                {
                    // A subcontractor's own estimate and each of its items are cleared and saved
                    // separately, so a link only in one item saves just that item.
                    this.RemoveSubcontractorEstimateSpreadsheetLinksFromManagedDefines(
                        subcontractor.CostEstimate.ManagedDefines, projectId, comparison.Id,
                        spreadsheetId, subcontractor.Id);

                    // Each item is saved with its comparison, subcontractor and item ids, so an
                    // item is addressed only inside its own subcontractor.
                    foreach (var item in subcontractor.Items)
                    {
                        this.RemoveSubcontractorItemSpreadsheetLinksFromManagedDefines(
                            item.CostEstimate.ManagedDefines, projectId, spreadsheetId, comparison.Id,
                            subcontractor.Id, item.Id);
                    }
                }
            }

            // GetForRead on the controller service returns the comparisons themselves, which are
            // materialised once before looping.
            var quotationComparisons =
                this._quotationComparisonControllerService.GetForRead(projectId, false).ToArray();
            foreach (var comparison in quotationComparisons)
            {
                // Only each quoter's IndependentCostEstimate is cleared; no other defines on the
                // quoter are touched here.
                foreach (var quoter in comparison.QuoterList.Quoters)
                {
                    this.RemoveQuoterSpreadsheetLinksFromManagedDefines(
                        quoter.IndependentCostEstimate.ManagedDefines, projectId, spreadsheetId,
                        comparison.Id, quoter.Id);
                }
            }
        }

        /// <summary>
        /// The DTO from the query service is changed in place and saved back whole, including
        /// defines that had no link to this spreadsheet.
        /// </summary>
        private void RemoveDirectCostScheduleSpreadsheetLinksFromManagedDefines(
            ManagedDefineListDto managedDefines, Guid projectId, Guid spreadsheetId, Guid scheduleItemId)
        {
            // Returns early so that schedule items without a link to this spreadsheet are not
            // saved again.
            if (!managedDefines.ManagedDefines.Any(i => i.SpreadsheetId == spreadsheetId))
            {
                return;
            }

            // The lazy Where is safe here because only properties of the yielded define change,
            // not the list itself, and each element's predicate has already been checked before it
            // is handed to the loop body.
            foreach (var define in managedDefines.ManagedDefines.Where(i => i.SpreadsheetId == spreadsheetId))
            {
                // Guid.Empty marks a define as not linked; the value, name and description stay as
                // they were.
                define.SpreadsheetId = Guid.Empty;
                define.SpreadsheetNamedReference = null;
                define.Reference = null;
                define.SpreadsheetValue = null;
            }

            // The whole list is saved under the schedule item id, so the defines left untouched
            // are written back unchanged alongside the cleared ones.
            this._directCostScheduleItemUpdateDomainService.SaveManagedDefines(projectId, managedDefines,
                scheduleItemId);
        }

        /// <summary>
        /// Same as the direct cost case, but saved through the overhead schedule service.
        /// </summary>
        private void RemoveOverheadCostScheduleSpreadsheetLinksFromManagedDefines(
            ManagedDefineListDto managedDefines, Guid projectId, Guid spreadsheetId, Guid scheduleItemId)
        {
            // Same early return as the direct cost case: an overhead item with no define pointing
            // at this spreadsheet is never saved again.
            if (!managedDefines.ManagedDefines.Any(i => i.SpreadsheetId == spreadsheetId))
            {
                return;
            }

            foreach (var define in managedDefines.ManagedDefines.Where(i => i.SpreadsheetId == spreadsheetId))
            {
                define.SpreadsheetId = Guid.Empty;
                define.SpreadsheetNamedReference = null;
                define.Reference = null;
                define.SpreadsheetValue = null;
            }

            // Saved under the overhead item id with the same whole-list semantics as the direct
            // cost save.
            this._overheadCostScheduleItemUpdateDomainService.SaveManagedDefines(projectId, managedDefines,
                scheduleItemId);
        }

        private void RemoveGroupResourceSpreadsheetLinksFromManagedDefines(
            IManagedDefines managedDefines, Guid projectId, Guid spreadsheetId, Guid groupResourceId)
        {
            // Null means the spreadsheet is not referenced, so nothing is saved; an empty list is
            // also not saved.
            var newManagedDefines =
                this.ConvertToListDtoWithoutSpreadsheetLinks(managedDefines, spreadsheetId);
            // Non-null means at least one define matched and the copy keeps every define, so
            // saving always rewrites the full list for this owner.
            if (newManagedDefines == null || !newManagedDefines.ManagedDefines.Any())
            {
                return;
            }

            // Saved under the group resource's id, replacing its define list with the copied list.
            this._resourceUpdateDomainService.SaveManagedDefines(projectId, newManagedDefines,
                groupResourceId);
        }

        private void RemoveCalculationSheetSpreadsheetLinksFromManagedDefines(
            IManagedDefines managedDefines, Guid projectId, Guid spreadsheetId, Guid templateId)
        {
            var newManagedDefines =
                this.ConvertToListDtoWithoutSpreadsheetLinks(managedDefines, spreadsheetId);
            if (newManagedDefines == null || !newManagedDefines.ManagedDefines.Any())
            {
                return;
            }

            // Note the argument order: this service takes templateId before the list, unlike the
            // resource save above, which takes the list first.
            this._resourceCalculationTemplateUpdateDomainService.UpdateManagedDefines(projectId, templateId,
                newManagedDefines);
        }

        private void RemoveMatrixItemSpreadsheetLinksFromManagedDefines(IManagedDefines managedDefines,
            Guid projectId, Guid spreadsheetId, Guid matrixId, Guid templateId)
        {
            var newManagedDefines =
                this.ConvertToListDtoWithoutSpreadsheetLinks(managedDefines, spreadsheetId);
            if (newManagedDefines == null || !newManagedDefines.ManagedDefines.Any())
            {
                return;
            }

            // Needs both matrix and template ids because templates are addressed inside their
            // owning matrix.
            this._matrixCostEstimateTemplateUpdateDomainService.SaveManagedDefines(projectId, matrixId,
                templateId, newManagedDefines);
        }

        /// <summary>
        /// Parameter order differs from the sibling helpers: comparisonId comes before
        /// spreadsheetId. The caller passes them in this order, and because all of them are Guids,
        /// swapping two still compiles and silently targets the wrong ids.
        /// </summary>
        private void RemoveSubcontractorEstimateSpreadsheetLinksFromManagedDefines(
            IManagedDefines managedDefines, Guid projectId, Guid comparisonId, Guid spreadsheetId,
            Guid subcontractorId)
        {
            var newManagedDefines =
                this.ConvertToListDtoWithoutSpreadsheetLinks(managedDefines, spreadsheetId);
            if (newManagedDefines == null || !newManagedDefines.ManagedDefines.Any())
            {
                return;
            }

            // Saves the subcontractor's own estimate defines; its items are saved separately by
            // the next helper.
            this._subcontractorComparisonUpdateDomainService.UpdateSubcontractorCostEstimateManagedDefines(
                projectId, comparisonId, subcontractorId, newManagedDefines);
        }

        private void RemoveSubcontractorItemSpreadsheetLinksFromManagedDefines(IManagedDefines managedDefines,
            Guid projectId, Guid spreadsheetId, Guid comparisonId, Guid subcontractorId, Guid itemId)
        {
            var newManagedDefines =
                this.ConvertToListDtoWithoutSpreadsheetLinks(managedDefines, spreadsheetId);
            if (newManagedDefines == null || !newManagedDefines.ManagedDefines.Any())
            {
                return;
            }

            // Item-level save addressed by comparison, subcontractor and item ids, so only that
            // one item's defines are replaced.
            this._subcontractorComparisonUpdateDomainService.UpdateSubcontractorItemCostEstimateManagedDefines(
                projectId, comparisonId, subcontractorId, itemId, newManagedDefines);
        }

        private void RemoveQuoterSpreadsheetLinksFromManagedDefines(
            IManagedDefinesDomainModel managedDefines, Guid projectId, Guid spreadsheetId,
            Guid quotationComparisonId, Guid quoterId)
        {
            var newManagedDefines =
                this.ConvertToListDtoWithoutSpreadsheetLinks(managedDefines, spreadsheetId);
            if (newManagedDefines == null || !newManagedDefines.ManagedDefines.Any())
            {
                return;
            }

            // Saved per quoter within its comparison, using the list copied from the domain model
            // overload.
            this._quotationComparisonUpdateDomainService.SaveManagedDefines(projectId, quotationComparisonId,
                quoterId, newManagedDefines);
        }

        /// <summary>
        /// Builds a full replacement list rather than a diff: every define is copied, and only
        /// those linked to this spreadsheet lose their link, so saving it keeps the unrelated
        /// defines.
        /// </summary>
        private ManagedDefineListDto
            ConvertToListDtoWithoutSpreadsheetLinks(IManagedDefines defines, Guid spreadsheetId)
        {
            // Returns null rather than an empty list so callers can tell "no link to this
            // spreadsheet" apart and skip saving.
            if (defines.Defines.None(i => i.SpreadsheetId == spreadsheetId))
            {
                return null;
            }

            // Select keeps the source order and count. Example: defines A linked to spreadsheet S,
            // B linked to another spreadsheet T, and C with no link, converted for S, give three
            // DTOs in order A, B, C, where only A loses its link fields, B keeps T and C is copied
            // as it was.
            return new ManagedDefineListDto
            {
                ManagedDefines = defines.Defines.Select(d =>
                    this.ConvertToDtoWithoutSpreadsheetLinks(d, spreadsheetId)).ToList()
            };
        }

        /// <summary>
        /// Same as the overload above, for the domain model types used by quotation comparisons.
        /// </summary>
        private ManagedDefineListDto ConvertToListDtoWithoutSpreadsheetLinks(
            IManagedDefinesDomainModel defines, Guid spreadsheetId)
        {
            // Same null-for-no-match rule as the interface overload, so quoter helpers skip saving
            // in the same way.
            if (defines.Defines.None(i => i.SpreadsheetId == spreadsheetId))
            {
                return null;
            }

            // Copies every define through the domain model overload of the single-define
            // converter, preserving order and count.
            return new ManagedDefineListDto
            {
                ManagedDefines = defines.Defines.Select(d =>
                    this.ConvertToDtoWithoutSpreadsheetLinks(d, spreadsheetId)).ToList()
            };
        }

        /// <summary>
        /// Copies one define, clearing its spreadsheet id, named reference and reference only when
        /// it points at the given spreadsheet. SpreadsheetValue is not set on the new DTO here,
        /// unlike in the in-place clearing for cost schedules.
        /// </summary>
        private ManagedDefineDto ConvertToDtoWithoutSpreadsheetLinks(
            IManagedDefine define, Guid spreadsheetId)
        {
            // Decided per define, so in one list the defines linked to other spreadsheets keep
            // their ids and references untouched.
            var removeLinks = spreadsheetId == define.SpreadsheetId;

            // OrderNumber, Name, Value and Description are always copied, so a cleared define
            // keeps its position and current value and only loses its spreadsheet link.
            return new ManagedDefineDto
            {
                OrderNumber = define.OrderNumber,
                Name = define.Name,
                Value = define.Value,
                Description = define.Description,

                SpreadsheetId = removeLinks ? Guid.Empty : define.SpreadsheetId,
                SpreadsheetNamedReference = removeLinks ? null : define.SpreadsheetNamedReference,
                Reference = removeLinks ? null : define.Reference,
            };
        }

        /// <summary>
        /// Same copy for the domain model define; the field handling must stay in step with the
        /// overload above.
        /// </summary>
        private ManagedDefineDto ConvertToDtoWithoutSpreadsheetLinks(
            IManagedDefineDomainModel define, Guid spreadsheetId)
        {
            // Same per-define decision as the interface overload; only an exact SpreadsheetId
            // match clears the link.
            var removeLinks = spreadsheetId == define.SpreadsheetId;

            // Produces the same DTO shape as the interface overload, so every update service
            // receives defines built the same way whichever source type they came from.
            return new ManagedDefineDto
            {
                OrderNumber = define.OrderNumber,
                Name = define.Name,
                Value = define.Value,
                Description = define.Description,

                SpreadsheetId = removeLinks ? Guid.Empty : define.SpreadsheetId,
                SpreadsheetNamedReference = removeLinks ? null : define.SpreadsheetNamedReference,
                Reference = removeLinks ? null : define.Reference,
            };
        }
    }
}
