/*
 * Converts a project's cash flow scenarios to and from export models, replacing references to
 * other aggregates with portable keys. On export, cost allocations become schedule line numbers
 * and the code set id becomes a name. On import, those keys are resolved against the target
 * project's direct and overhead schedules and code sets, and resource, folder, code set and code
 * ids are remapped through maps. Export reads the four aggregates once and runs each scenario
 * through ExportScenario, the recursive ExportActivities and ExportScenarioOptions. Import loads
 * the scenarios aggregate for write and builds each scenario through ImportScenario,
 * ImportActivities, ImportCashFlowScenarioOptions and CreateEscalationOptions before adding it. A
 * second public pair exports one scenario and imports it back into a project as an inactive,
 * renamed copy, with every id map set to identity.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Serves two flows: the project-wide Import and Export pair, and the single-scenario
    /// ExportScenario and ImportScenario pair. Only the scenarios aggregate is ever loaded with
    /// GetForWrite. Schedules, code sets and the resource schedule are only read.
    /// </summary>
    public class CashFlowScenarioImportExportDomainService : DomainServiceThatWritesAggregates, ICashFlowScenarioImportExportDomainService, IImportAndExport
    {
        /// <summary>
        /// Of the five repositories, only this one is used with GetForWrite. The other four only
        /// supply data for translating references.
        /// </summary>
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly ICodeSetRepository _codeSetRepository;
        /// <summary>
        /// Used only by the single-scenario import, to build identity maps for resource category
        /// folders and resources.
        /// </summary>
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        /// <summary>
        /// The unit of work is handed to the base class, which exposes it as UnitOfWork for the
        /// GetForWrite calls below.
        /// </summary>
        public CashFlowScenarioImportExportDomainService(
            ICashFlowScenariosRepository cashFlowScenariosRepository,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            ICodeSetRepository codeSetRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _codeSetRepository = codeSetRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        /// <summary>
        /// Returns one export model per scenario, in the aggregate's order. The direct and overhead
        /// schedules turn each activity's allocation Guids into line numbers, and the code sets
        /// turn each scenario's code set id into a name.
        /// </summary>
        public CashFlowScenarioExportModel[] Export(Guid projectId)
        {
            // A missing scenarios aggregate exports as an empty array. The schedules and code sets
            // are assumed to be present.
            var cashFlowScenarios = _cashFlowScenariosRepository.GetForRead(projectId, true);
            var directCostSchedule = _directCostScheduleRepository.GetForRead(projectId, true);
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(projectId, true);
            var codeSets = _codeSetRepository.GetForRead(projectId, true);

            // The schedules and code sets are read even when the scenarios aggregate is missing,
            // but they are only used inside the Select below.
            var exportScenarios = new List<CashFlowScenarioExportModel>();
            if (cashFlowScenarios != null)
            {
                // Each scenario reads the schedules and code sets loaded once above.
                exportScenarios.AddRange(cashFlowScenarios.Scenarios.Select(s => ExportScenario(s, directCostSchedule, overheadCostSchedule, codeSets)));
            }

            return exportScenarios.ToArray();
        }

        /// <summary>
        /// Copies every option list into new export arrays one to one, with no id remapping,
        /// because remapping happens only on import. ToArray runs each projection immediately, so
        /// the export model holds arrays rather than queries over the live options.
        /// </summary>
        private CashFlowScenarioOptionsExportModel ExportScenarioOptions(IHaveScenarioOptions scenarioOptions)
        {
            // Progress claim dates carry only a date and a comment, with no id, so import rebuilds
            // them without any lookup.
            var progressClaimDateModels = scenarioOptions.ProgressClaimDates
                                            .Select(pcd => new ProgressClaimDateExportModel { Date = pcd.Date, Comment = pcd.Comment })
                                            .ToArray();
            var advancedDeferredCostModels = scenarioOptions.AdvancedDeferredCosts
                                            .Select(adc => new AdvancedDeferredCostExportModel
                                            {
                                                Id = adc.Id,
                                                Date = adc.Date,
                                                Description = adc.Description,
                                                Value = adc.Value
                                            })
                                            .ToArray();
            var advancedDeferredIncomeModels = scenarioOptions.AdvancedDeferredIncome
                                                .Select(adc => new AdvancedDeferredIncomeExportModel
                                                {
                                                    Id = adc.Id,
                                                    Date = adc.Date,
                                                    Description = adc.Description,
                                                    CalculationMethod = adc.CalculationMethod,
                                                    Value = adc.Value,
                                                    PercentageOfContractValue = adc.PercentageOfContractValue,
                                                })
                                                .ToArray();
            // Id is exported unchanged. On import it is looked up first among resource category
            // folders and then among resources, and it is kept as is when neither matches.
            var costPaymentProcessingItems = scenarioOptions.CostPaymentProcessingItems
                                            .Select(cpp => new CostPaymentProcessingItemExportModel
                                            {
                                                Id                         = cpp.Id,
                                                Days                       = cpp.Days,
                                                AccrualType                = cpp.AccrualType,
                                                StartDate                  = cpp.StartDate,
                                                Period                     = cpp.Period,
                                                Reference                  = cpp.Reference,
                                                IsInheriting               = cpp.IsInheriting
                                            })
                                            .ToArray();
            // Lag items also keep their Id here, and import remaps it the same way as the
            // processing items.
            var codePaymentLagItems = scenarioOptions.CostPaymentLagItems
                                        .Select(cpl => new CostPaymentLagItemExportModel
                                        {
                                            Id = cpl.Id,
                                            IsInheriting = cpl.IsInheriting,
                                            CostDelay = cpl.CostDelay
                                        })
                                        .ToArray();
            // Escalation is nested. Each resource node entry holds a list of dated percent
            // changes, and each code set entry holds an allocation type and a target code.
            // CreateEscalationOptions rebuilds the same shape on import.
            var escalationOptions = new CashFlowScenarioEscalationOptionsExportModel
            {
                IsEscalationEnabled = scenarioOptions.EscalationOptions.IsEscalationEnabled,
                IsEscalationIncludedInSellValues = scenarioOptions.EscalationOptions.IsEscalationIncludedInSellValues,
                ResourceNodeOptions = scenarioOptions.EscalationOptions.ResourceNodeEscalationOptions
                                            .Select(n => new CashFlowScenarioEscalationOptionsResourceNodeExportModel
                                            {
                                                ResourceNodeId = n.ResourceNodeId,
                                                IsInheritingOptions = n.IsInheritingOptions,
                                                EscalationValues = n.EscalationValues.Select(v => new CashFlowScenarioResourceNodeEscalationOptionExportModel
                                                {
                                                    Date = v.Date,
                                                    PercentChange = v.PercentChange,
                                                    Comment = v.Comment
                                                })
                                                .ToArray()
                                            })
                                            .ToArray(),
                CodeSetEscalationOptions = scenarioOptions.EscalationOptions.CodeSetEscalationOptions
                                            .Select(c => new CashFlowScenarioCodeSetEscalationOptionExportModel
                                            {
                                                CodeSetId = c.CodeSetId,
                                                EscalationAllocationType = c.EscalationAllocationType,
                                                AllocatedToCodeId = c.AllocatedCodeId
                                            })
                                            .ToArray(),
            };
            // CalendarId is exported as stored. Import replaces it with the target's default
            // calendar only when it is Guid.Empty.
            var exportScenarioOptions = new CashFlowScenarioOptionsExportModel
            {
                CalendarId = scenarioOptions.CalendarId,
                IncomeDelay = scenarioOptions.IncomeDelay,
                ProgressClaimFrequency = scenarioOptions.ProgressClaimFrequency,
                ProgressClaimDates = progressClaimDateModels,
                AdvancedDeferredCosts = advancedDeferredCostModels,
                AdvancedDeferredIncome = advancedDeferredIncomeModels,
                AdvancedDeferredIncomeProcessingMethod = scenarioOptions.AdvancedDeferredIncomeProcessingMethod,
                CostPaymentProcessingItems = costPaymentProcessingItems,
                CostPaymentLagItems = codePaymentLagItems,
                EscalationOptions = escalationOptions
            };
            return exportScenarioOptions;
        }

        /// <summary>
        /// Wraps the recursive overload. It returns the top-level activities as an array, and each
        /// one carries its own Children array.
        /// </summary>
        private static ActivityExportModel[] ExportActivities(DirectCostSchedule directCostSchedule, OverheadCostSchedule overheadCostSchedule,
                                                                IEnumerable<IActivity> activities)
        {
            var exportActivities = new List<ActivityExportModel>();
            ExportActivities(directCostSchedule, overheadCostSchedule, activities, exportActivities);

            return exportActivities.ToArray();
        }

        /// <summary>
        /// Works depth-first. An activity's children are exported into their own list before the
        /// activity's model is added, and each level keeps its input order, so ImportActivities can
        /// rebuild the same tree.
        /// </summary>
        private static void ExportActivities(DirectCostSchedule directCostSchedule, OverheadCostSchedule overheadCostSchedule,
                                                IEnumerable<IActivity> activities, ICollection<ActivityExportModel> results)
        {
            // A null activity list contributes nothing. Child lists are only walked when they have
            // items.
            if (activities == null) return;

            foreach (var activity in activities)
            {
                // An activity without children still gets an empty Children array rather than
                // null. ImportActivities relies on this, because it calls Any on Children.
                var children = new List<ActivityExportModel>();
                if (activity.Activities.Any())
                {
                    ExportActivities(directCostSchedule, overheadCostSchedule, activity.Activities, children);
                }

                // Quantities is copied into a new dictionary, so the export model does not share
                // the activity's dictionary instance. Both allocation maps are translated against
                // the full item set of their schedule.
                results.Add(new ActivityExportModel
                {
                    UniqueId = activity.UniqueId,
                    ActivityNumber = activity.ActivityNumber,
                    Name = activity.Name,
                    ActivityType = activity.ActivityType,
                    StartDate = activity.StartDate,
                    FinishDate = activity.FinishDate,
                    Predecessors = activity.Predecessors,
                    CodeId = activity.CodeId,
                    Quantities = new Dictionary<DateTime, decimal?>(activity.Quantities),
                    Children = children.ToArray(),

                    DirectCostAllocations = TranslateScheduleItemIdToLineNumber(directCostSchedule.ItemsById.Values.AsReadOnly(), activity.DirectCostAllocations),
                    OverheadCostAllocations = TranslateScheduleItemIdToLineNumber(overheadCostSchedule.ItemsById.Values.AsReadOnly(), activity.OverheadCostAllocations)
                });
            }
        }

        /// <summary>
        /// Cost allocations are exported keyed by schedule line number, not item Guid. Line numbers
        /// are what lets import find the matching item in the target project's schedule.
        /// </summary>
        private static Dictionary<int, decimal> TranslateScheduleItemIdToLineNumber<TCostScheduleItemType>(
            IReadOnlyCollection<TCostScheduleItemType> items, IDictionary<Guid, decimal> allocations)
            where TCostScheduleItemType : ICostScheduleItem
        {
            // Each allocation scans the items linearly, so the work grows with allocations times
            // items, and the caller passes the item set again for every activity. Example: an
            // allocation of 250 to the item with LineNumber 7 becomes the entry 7 → 250.
            var results = new Dictionary<int, decimal>();

            foreach (var csiAllocation in allocations)
            {
                // Allocations whose schedule item is no longer found are dropped without notice.
                // Dictionary.Add throws if two items share a line number, so line numbers must be
                // unique within a schedule.
                var item = items.FirstOrDefault(i => i.Id == csiAllocation.Key);
                if (item != null)
                    results.Add(item.LineNumber, csiAllocation.Value);
            }

            return results;
        }

        /// <summary>
        /// Adds the exported scenarios next to any scenarios the target project already has. This
        /// method removes none.
        /// </summary>
        public void Import(IProjectImportContext importContext)
        {
            // Nothing is loaded or written when the export carries no scenarios.
            if (importContext.ExportModel.CashFlowScenarios.IsNullOrEmpty())
            {
                return;
            }

            // Only the scenarios aggregate is loaded for write under the unit of work. The
            // schedules and code sets are only read to resolve references.
            var cashFlowScenarios = _cashFlowScenariosRepository.GetForWrite(importContext.ProjectId, UnitOfWork);
            var directCostSchedule = _directCostScheduleRepository.GetForRead(importContext.ProjectId, false);
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(importContext.ProjectId, false);
            var codeSets = _codeSetRepository.GetForRead(importContext.ProjectId, false);

            // Scenarios keep their exported names and active flags here, unlike the
            // single-scenario copy below.
            foreach (var exportModel in importContext.ExportModel.CashFlowScenarios)
            {
                // The folder, resource, code set and code maps come from the import context. Ids
                // those items received in the target project are substituted into the scenario
                // options and escalation entries.
                var cashFlowScenario = ImportScenario(
                    importContext.DefaultCalendarId,
                    directCostSchedule,
                    overheadCostSchedule,
                    codeSets,
                    exportModel,
                    importContext.ResourceCategoryFolderNewIdsByExportId,
                    importContext.ResourceNewIdsByExportId,
                    importContext.CodeSetImportReferences,
                    importContext.CodeNewIdsByExportId);
                // AddScenario is called on the aggregate loaded for write, so the new scenarios
                // are held under this service's unit of work.
                cashFlowScenarios.AddScenario(cashFlowScenario);
            }
        }

        /// <summary>
        /// Shared by both import paths. It builds the activity tree first, then the options, then
        /// resolves the code set by name, and finally constructs the scenario. It does not add the
        /// scenario to any aggregate, so callers must do that.
        /// </summary>
        private CashFlowScenario ImportScenario(
            Guid defaultCalendarId,
            DirectCostSchedule directCostSchedule,
            OverheadCostSchedule overheadCostSchedule,
            CodeSets codeSets,
            CashFlowScenarioExportModel model,
            IDictionary<Guid, Guid> resourceCategoryFolderNewIdsByExportId,
            IDictionary<Guid, Guid> resourceNewIdsByExportId,
            IEnumerable<CodeSetReference> codeSetReferences,
            IDictionary<Guid, Guid> codeNewIdsByExportId)
        {
            var oldActivityId = 1;
            // The counter starts at 1 and comes back one past the last number handed out. It is
            // used as NextUniqueActivityId only when the model has none, so a scenario whose
            // activities all lacked ids keeps allocating after them.
            var activities = ImportActivities(directCostSchedule, overheadCostSchedule, model.Activities, ref oldActivityId);
            var scenarioOptions = ImportCashFlowScenarioOptions(model.ScenarioOptions, defaultCalendarId, resourceCategoryFolderNewIdsByExportId, resourceNewIdsByExportId, codeSetReferences, codeNewIdsByExportId);
            Guid? codeSetId = null;
            // An empty or whitespace name gives no code set, and Export writes an empty name when
            // a scenario has none. A non-empty name must match exactly one code set in the target
            // project by exact, case-sensitive comparison, or Single throws.
            if (!string.IsNullOrWhiteSpace(model.CodeSetName))
                codeSetId = codeSets.Items.Single(cs => cs.Name == model.CodeSetName).Id;
            // Example: two top-level activities without stored ids, the first with one child
            // without an id, get 1, then 2 for the child, then 3. That leaves oldActivityId at 4,
            // which is used when the model has no NextUniqueActivityId.
            var cashFlowScenario = new CashFlowScenario(model.NextUniqueActivityId ?? oldActivityId,
                                                        model.Name, model.Description, model.IsActive, scenarioOptions,
                                                        activities, model.ActivitySource, codeSetId, model.CalculationMethod,
                                                        model.StartDate, model.FinishDate, model.PeriodLength);
            return cashFlowScenario;
        }

        /// <summary>
        /// Exports one scenario with the same mapping as Export. The schedules and code sets are
        /// read so that allocations and the code set name can be translated.
        /// </summary>
        public CashFlowScenarioExportModel ExportScenario(Guid projectId, Guid scenarioId)
        {
            var cashFlowScenarios = _cashFlowScenariosRepository.GetForRead(projectId, false);
            var directCostSchedule = _directCostScheduleRepository.GetForRead(projectId, false);
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(projectId, false);
            var codeSets = _codeSetRepository.GetForRead(projectId, false);
            // Single throws if the scenario id is not in the project.
            var cashFlowScenario = cashFlowScenarios.Scenarios.Single(s => s.Id == scenarioId);
            
            return ExportScenario(cashFlowScenario, directCostSchedule, overheadCostSchedule, codeSets);
        }

        /// <summary>
        /// Adds a copy of the model as a new scenario in the given project and returns it. The
        /// model passed in is changed in place, because its Name and IsActive are overwritten
        /// before the scenario is built.
        /// </summary>
        public CashFlowScenario ImportScenario(CashFlowScenarioExportModel model, Project project)
        {
            var cashFlowScenarios = _cashFlowScenariosRepository.GetForWrite(project.Id, UnitOfWork);
            var directCostSchedule = _directCostScheduleRepository.GetForRead(project.Id, false);
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(project.Id, false);
            var codeSets = _codeSetRepository.GetForRead(project.Id, false);

            // The names are collected before the copy is added, so the new name is compared only
            // against scenarios that already exist.
            var scenarioNames = cashFlowScenarios.Scenarios.Select(s => s.Name).ToArray();
            // A copied scenario takes a name unique among the project's existing names, ignoring
            // case under the current culture. This keeps a copy from clashing with its source.
            model.Name = model.Name.ToUniqueString(scenarioNames, StringComparison.CurrentCultureIgnoreCase);
            // A copied scenario always arrives inactive, so importing it never changes which
            // scenario is active in the project.
            model.IsActive = false;
            // This uses the project's first calendar as the fallback. It throws if the project has
            // no calendars.
            var calendarId = project.CashFlowSettings.Calendars.First().Id;
            // This import stays within one project, so every code set, code, folder and resource
            // maps to itself. Exported ids equal imported ids, which lets the shared import path
            // run unchanged.
            var codeSetsReferences = codeSets.Items.Select(i => new CodeSetReference
                                                                                        {
                                                                                            ExportedId = i.Id,
                                                                                            CodeSetName = i.Name,
                                                                                            ImportedId = i.Id
                                                                                        }).ToArray();
            // Distinct is needed because ToDictionaryWithCapacity would be handed the same code id
            // twice if it appeared in more than one set.
            var codeIdsByExportedId = codeSets.Items.SelectMany(cs => cs.Items.Select(c => c.Id)).Distinct().ToDictionaryWithCapacity(k => k, v => v);
            // The folder and resource maps are identity maps as well. Because neither is null,
            // each cost item id is looked up in ImportCashFlowScenarioOptions and resolves to
            // itself or falls through to itself, so ids come out unchanged.
            var resourceSchedule = _resourceScheduleRepository.GetForRead(project.Id, false);
            var resourceCategoryFolderNewIdsByExportId = resourceSchedule.CategoryFolders.ToDictionaryWithCapacity(k => k.Id, v => v.Id);
            var resourceIdsByExportId = resourceSchedule.ItemsById.Values.ToDictionaryWithCapacity(k => k.Id, v => v.Id);
            
            // calendarId matters only when the model has no options or carries Guid.Empty as its
            // calendar. Otherwise the exported calendar is kept.
            var cashFlowScenario = ImportScenario(calendarId, directCostSchedule, overheadCostSchedule, codeSets, model, resourceCategoryFolderNewIdsByExportId, resourceIdsByExportId, codeSetsReferences, codeIdsByExportedId);
            cashFlowScenarios.AddScenario(cashFlowScenario);
            return cashFlowScenario;
        }

        /// <summary>
        /// The code set is written as a name so that import can resolve it by name in the target
        /// project. A scenario without a code set gets an empty name, which ImportScenario turns
        /// back into no code set. Single throws if the scenario's code set id is not among the
        /// project's code sets.
        /// </summary>
        private CashFlowScenarioExportModel ExportScenario(CashFlowScenario s, DirectCostSchedule directCostSchedule,
                                                            OverheadCostSchedule overheadCostSchedule, CodeSets codeSets)
        {
            var codeSetName = string.Empty;
            if (s.CodeSetId != null)
                codeSetName = codeSets.Items.Single(cs => cs.Id == s.CodeSetId).Name;
            return new CashFlowScenarioExportModel
            {
                NextUniqueActivityId = s.NextUniqueActivityId,
                Name = s.Name,
                Description = s.Description,
                IsActive = s.IsActive,
                ActivitySource = s.ActivitySource,
                CalculationMethod = s.CalculationMethod,
                StartDate = s.StartDate,
                FinishDate = s.FinishDate,
                PeriodLength = s.PeriodLength,
                CodeSetName = codeSetName,
                Activities = ExportActivities(directCostSchedule, overheadCostSchedule, s.Activities),
                ScenarioOptions = ExportScenarioOptions(s.ScenarioOptions)
            };
        }

        /// <summary>
        /// Rebuilds the options and remaps the ids of cost processing items, cost lag items and
        /// escalation entries to the target project's ids. Progress claim dates and deferred costs
        /// and income are rebuilt with their exported values unchanged.
        /// </summary>
        private static CashFlowScenarioOptions ImportCashFlowScenarioOptions(
            CashFlowScenarioOptionsExportModel scenarioOptions, Guid defaultCalendarId,
            IDictionary<Guid, Guid> resourceCategoryFolderNewIdsByExportId,
            IDictionary<Guid, Guid> resourceNewIdsByExportId,
            IEnumerable<CodeSetReference> codeSetReferences,
            IDictionary<Guid, Guid> codeNewIdsByExportId)
        {
            // Older exports without options get defaults built on the default calendar.
            if (scenarioOptions == null)
                return new CashFlowScenarioOptions(defaultCalendarId);
            
            // Guid.Empty means the export carried no calendar, so the target's default calendar is
            // used.
            var calendarId = scenarioOptions.CalendarId != Guid.Empty ? scenarioOptions.CalendarId : defaultCalendarId;
            // No ToArray is applied here, unlike the lines below, so the constructor receives a
            // deferred query rather than an array.
            var progressClaimDates = scenarioOptions.ProgressClaimDates?.Select(pcd => new ProgressClaimDate(pcd.Date, pcd.Comment));
            IReadOnlyCollection<AdvancedDeferredCost> advancedDeferredCosts = scenarioOptions.AdvancedDeferredCosts?.Select(adc => new AdvancedDeferredCost(adc.Id, adc.Date, adc.Description, adc.Value)).ToArray();
            IReadOnlyCollection<AdvancedDeferredIncome> advancedDeferredIncome = scenarioOptions.AdvancedDeferredIncome?.Select(adi => new AdvancedDeferredIncome(adi.Id, adi.Date, adi.Description, adi.Value, adi.CalculationMethod, adi.PercentageOfContractValue)).ToArray();
            // A missing list is treated as empty here. A missing list of progress claim dates or
            // deferred items is passed on as null instead.
            IReadOnlyCollection<CostPaymentProcessingItem> costPaymentProcessingItems = (scenarioOptions.CostPaymentProcessingItems ?? new CostPaymentProcessingItemExportModel[0])
                                                                                            .Select(cpp => new
                                                                                            {
                                                                                                cpp,
                                                                                                newId = resourceCategoryFolderNewIdsByExportId != null && resourceNewIdsByExportId != null ? 
                                                                                                            (resourceCategoryFolderNewIdsByExportId.ContainsKey(cpp.Id) ? resourceCategoryFolderNewIdsByExportId[cpp.Id] 
                                                                                                            : resourceNewIdsByExportId.ContainsKey(cpp.Id) ? resourceNewIdsByExportId[cpp.Id]
                                                                                                            : cpp.Id) : cpp.Id
                                                                                            })
                                                                                            .Select(a => new CostPaymentProcessingItem(a.newId, a.cpp.AccrualType, a.cpp.Days, a.cpp.Reference, a.cpp.Period, a.cpp.StartDate, a.cpp.IsInheriting))
                                                                                            .ToArray();
            // Uses the same remapping as the processing items. When both maps are present, an id
            // found among folders takes the folder's new id, otherwise one found among resources
            // takes that id, otherwise it is kept. If either map is null, every id is kept.
            // Example: with folders A → A2 and resources B → B2, ids A, B and C become A2, B2 and
            // C.
            IReadOnlyCollection<CostPaymentLagItem> costPaymentLagItems = (scenarioOptions.CostPaymentLagItems ?? new CostPaymentLagItemExportModel[0])
                                                                                            .Select(cpl => new
                                                                                            {
                                                                                                cpl,
                                                                                                newId = resourceCategoryFolderNewIdsByExportId != null && resourceNewIdsByExportId != null ?
                                                                                                            (resourceCategoryFolderNewIdsByExportId.ContainsKey(cpl.Id) ? resourceCategoryFolderNewIdsByExportId[cpl.Id]
                                                                                                            : resourceNewIdsByExportId.ContainsKey(cpl.Id) ? resourceNewIdsByExportId[cpl.Id]
                                                                                                            : cpl.Id) : cpl.Id
                                                                                            })
                                                                                            .Select(a => new CostPaymentLagItem(a.newId, a.cpl.IsInheriting, a.cpl.CostDelay))
                                                                                            .ToArray();
            // The same maps are passed on, but CreateEscalationOptions treats unmatched ids
            // differently: it drops resource node entries instead of keeping their old ids.
            CashFlowScenarioEscalationOptions escalationOptions = CreateEscalationOptions(scenarioOptions.EscalationOptions, resourceCategoryFolderNewIdsByExportId, resourceNewIdsByExportId,
                                                                                            codeSetReferences, codeNewIdsByExportId);

            // A missing claim frequency falls back to Monthly.
            return new CashFlowScenarioOptions(calendarId, scenarioOptions.IncomeDelay, scenarioOptions.ProgressClaimFrequency.GetValueOrDefault(CashFlowScenarioProgressClaimFrequency.Monthly), 
                                                progressClaimDates, advancedDeferredCosts, advancedDeferredIncome, scenarioOptions.AdvancedDeferredIncomeProcessingMethod,
                                                costPaymentProcessingItems, costPaymentLagItems, escalationOptions);
        }

        /// <summary>
        /// Builds resource node entries first and code set entries second. The resulting node list
        /// starts with the entry not tied to any node, when one exists, followed by the remapped
        /// entries in export order.
        /// </summary>
        private static CashFlowScenarioEscalationOptions CreateEscalationOptions(
            CashFlowScenarioEscalationOptionsExportModel optionsModel, 
            IDictionary<Guid, Guid> resourceFolderNewIdsByExportId,
            IDictionary<Guid, Guid> resourceNewIdsByExportId, 
            IEnumerable<CodeSetReference> codeSetReferences, 
            IDictionary<Guid, Guid> codeNewIdsByExportId)
        {
            // A missing escalation block yields default options, not null.
            if (optionsModel == null)
                return new CashFlowScenarioEscalationOptions();
            var resourceNodeOptions = new List<CashFlowScenarioResourceNodeEscalationOptions>();
            var codeSetEscalationOptions = new List<CashFlowScenarioCodeSetEscalationOptions>();

            if (!optionsModel.ResourceNodeOptions.IsNullOrEmpty())
            {
                // The entry with an empty ResourceNodeId holds the escalation values that are not
                // tied to any node. It is kept without remapping and always marked as not
                // inheriting.
                var nullOptions = optionsModel.ResourceNodeOptions.FirstOrDefault(n => n.ResourceNodeId == Guid.Empty);
                if (nullOptions != null)
                {
                    resourceNodeOptions.Add(new CashFlowScenarioResourceNodeEscalationOptions(Guid.Empty, false,
                        nullOptions.EscalationValues.Select(v =>new CashFlowScenarioResourceTypeEscalationOption(v.Date, v.PercentChange, v.Comment)).ToArray()));
                }

                // An entry whose node id is in neither map is left out. Escalation set for
                // resources or folders that do not exist in the target project is therefore lost
                // rather than carried under an old id.
                resourceNodeOptions.AddRange(
                    optionsModel.ResourceNodeOptions
                        .Where(n => resourceFolderNewIdsByExportId.ContainsKey(n.ResourceNodeId) || resourceNewIdsByExportId.ContainsKey(n.ResourceNodeId))
                        .Select(n =>
                        {
                            // A folder match wins over a resource match when an id appears in both
                            // maps.
                            var newId = resourceFolderNewIdsByExportId.TryGetValue(n.ResourceNodeId, out Guid folderId) ? folderId : resourceNewIdsByExportId[n.ResourceNodeId];
                            return new CashFlowScenarioResourceNodeEscalationOptions(newId, n.IsInheritingOptions, 
                                n.EscalationValues.Select(v =>new CashFlowScenarioResourceTypeEscalationOption(v.Date, v.PercentChange, v.Comment)).ToArray());
                        })
                    );
            }

            // Each code set entry is matched to a reference by its exported code set id, and only
            // the first matching reference is used.
            if (!optionsModel.CodeSetEscalationOptions.IsNullOrEmpty())
            {
                foreach (var exportModel in optionsModel.CodeSetEscalationOptions)
                {
                    var codeSet = codeSetReferences.FirstOrDefault(cs => cs.ExportedId == exportModel.CodeSetId);
                    // Code set options are kept only when their code set was imported with a
                    // non-empty id.
                    if (codeSet != null && !codeSet.ImportedId.IsEmpty())
                    {
                        // The allocated code id is remapped through the code map with
                        // GetValueOrDefault. A null AllocatedToCodeId stays null.
                        var newOption =
                            new CashFlowScenarioCodeSetEscalationOptions(codeSet.ImportedId,
                                exportModel.EscalationAllocationType,
                                exportModel.AllocatedToCodeId != null ? codeNewIdsByExportId.GetValueOrDefault(exportModel.AllocatedToCodeId.Value) : (Guid?)null);
                        codeSetEscalationOptions.Add(newOption);
                    }
                }
            }
            // Either array may be empty. The two enabled flags are copied exactly as exported.
            return new CashFlowScenarioEscalationOptions(optionsModel.IsEscalationEnabled, optionsModel.IsEscalationIncludedInSellValues, resourceNodeOptions.ToArray(), codeSetEscalationOptions.ToArray());
        }
        
        /// <summary>
        /// Mirrors ExportActivities. It walks the models depth-first, maps each activity's
        /// line-number allocations back to item Guids in the target schedules, and returns
        /// activities with their children attached. A null models array gives an empty list.
        /// </summary>
        private IEnumerable<Activity> ImportActivities(DirectCostSchedule directCostSchedule, OverheadCostSchedule overheadCostSchedule,
                                                        ActivityExportModel[] models, ref int uniqueId)
        {
            var results = new List<Activity>();

            if (models == null) return results;

            // These lookups are keyed by LineNumber. Building them throws if two items in a
            // schedule share a line number.
            var directCostItemsByLineNumber = directCostSchedule.ItemsById.Values.ToDictionaryWithCapacity(item =>
                item.LineNumber, item => item);
            var overheadCostItemsByLineNumber = overheadCostSchedule.ItemsById.Values.ToDictionaryWithCapacity(item =>
                item.LineNumber, item => item);

            foreach (var model in models)
            {
                // children stays null when an activity's Children array is empty, and that null is
                // what is passed to the Activity constructor.
                IEnumerable<Activity> children = null;
                // Activities without a stored UniqueId get the next counter value. The counter
                // advances on every model, before its children are visited, so numbering runs
                // parent first, then depth-first through the children. Example: with the counter
                // at 1, a parent with no id gets 1, and its first child without an id gets 2.
                var id = model.UniqueId.GetValueOrDefault(uniqueId++);
                // Children must not be null here, because Any throws on null.
                if (model.Children.Any())
                {
                    // The line-number lookups are built again inside each recursive call, once for
                    // every activity that has children.
                    children = ImportActivities(directCostSchedule, overheadCostSchedule, model.Children, ref uniqueId);
                }

                // Every line number in an allocation must exist in the target schedule, or the
                // dictionary indexer throws KeyNotFoundException. Example: 7 → 250 becomes the
                // Guid of the item with LineNumber 7 mapped to 250, which reverses
                // TranslateScheduleItemIdToLineNumber. Quantities and Predecessors are passed
                // through as exported.
                var activity = new Activity(id, model.ActivityNumber, model.Name, model.StartDate, model.FinishDate, children,
                                model.DirectCostAllocations.ToDictionaryWithCapacity(kvp => directCostItemsByLineNumber[kvp.Key].Id, kvp => kvp.Value),
                                model.OverheadCostAllocations.ToDictionaryWithCapacity(kvp => overheadCostItemsByLineNumber[kvp.Key].Id, kvp => kvp.Value),
                                model.Predecessors, model.ActivityType, model.CodeId, model.Quantities);

                // Activities are added in model order, so sibling order matches the export.
                results.Add(activity);
            }

            return results;
        }

        
    }
}
