/*
 * Turns an imported project's cash flow settings into one quantities-over-time cash flow scenario
 * model. Map first creates a calendar and adds it to the result's cash flow settings, so every
 * call leaves a new calendar behind. It then parses the project's encoded delay, escalation and
 * summary strings through the injected parser factory. Resource-type entries are matched to
 * top-level resource folders by name, and individual resources are matched to schedule or stub
 * resources by trimmed name. The escalation options combine a code-set allocation choice with
 * dated percentage changes for each folder and each resource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class CashFlowMapper : ICashFlowMapper
    {
        private const string CalendarName = "Imported Calendar";
        private const string CashFlowScenarioName = "Cash Flow (Quantities over Time)";

        private readonly IWorkdaysMapper _workdaysMapper;
        private readonly IOverlayMapper _overlayMapper;
        /// <summary>
        /// Creates a parser for one encoded string, and every encoded field read in this class goes
        /// through it.
        /// </summary>
        private readonly Func<string, IArrayParser> _arrayParser;

        public CashFlowMapper(IWorkdaysMapper workdaysMapper,
                              IOverlayMapper overlayMapper,
                              Func<string, IArrayParser> arrayParser)
        {
            _workdaysMapper = workdaysMapper;
            _overlayMapper = overlayMapper;
            _arrayParser = arrayParser;
        }

        public CashFlowScenarioExportModel Map(ICashFlowInfo cashFlowInfo, IVOProject project, ImportResult result)
        {
            var calendar = CreateCalendar(project, result);

            // Only values parsed as decimals are kept. Entries 0 to 3 are the Labour, Plant,
            // Material and Subcontract cost delays and entry 4 is the income delay, each truncated
            // by the int cast, so 2.9 becomes 2. With fewer than five decimals the indexing below
            // throws IndexOutOfRangeException.
            var delays = _arrayParser(project.Delays).Parse().OfType<decimal>().ToArray();

            var advancedDeferredIncome = _overlayMapper.Map(project.Overlay);

            // Only folders without a parent are keyed by name, and two such folders with the same
            // name make ToDictionary throw.
            var resourceIdsByName = result.Project.ResourceSchedule.ResourceFolders
                .Where(i => i.ParentId == Guid.Empty)
                .ToDictionary(i => i.Name, i => i.Id);

            var costPaymentLags = new List<CostPaymentLagItemExportModel>
            {
                new CostPaymentLagItemExportModel
                {
                    // The order is Labour, Plant, Material, Subcontract and must match the order
                    // in the delays array. A missing folder name throws KeyNotFoundException.
                    CostDelay = (int) delays[0],
                    IsInheriting = false,
                    Id = resourceIdsByName[ResourceType.Labour.ToString()]
                },
                new CostPaymentLagItemExportModel
                {
                    CostDelay = (int) delays[1],
                    IsInheriting = false,
                    Id = resourceIdsByName[ResourceType.Plant.ToString()]
                },
                new CostPaymentLagItemExportModel
                {
                    CostDelay = (int) delays[2],
                    IsInheriting = false,
                    Id = resourceIdsByName[ResourceType.Material.ToString()]
                },
                new CostPaymentLagItemExportModel
                {
                    CostDelay = (int) delays[3],
                    IsInheriting = false,
                    Id = resourceIdsByName[ResourceType.Subcontract.ToString()]
                }
            };

            // Resources with a zero default delay get no lag entry of their own.
            var resources = project.Resources.Where(r => r.DefDelay != 0).ToArray();

            // This dictionary is keyed by schedule resource name, and duplicate names make
            // ToDictionary throw.
            var resourceNamesById = result.Project.ResourceSchedule.Resources.ToDictionary(i => i.Name, i => i.Id);

            // Names are trimmed before lookup, so " Crane " matches "Crane", and resources missing
            // from the schedule are skipped without error.
            costPaymentLags.AddRange(resources.Where(r => resourceNamesById.ContainsKey(r.ResName.Trim())).Select(
                r =>
                    new CostPaymentLagItemExportModel
                    {
                        Id = resourceNamesById[r.ResName.Trim()],
                        IsInheriting = false,
                        CostDelay = r.DefDelay,
                    }));

            var options = new CashFlowScenarioOptionsExportModel
            {
                CalendarId = calendar.Id,
                IncomeDelay = (int) delays[4],
                AdvancedDeferredIncome = advancedDeferredIncome.ToArray(),
                CostPaymentLagItems = costPaymentLags.ToArray(),
                CostPaymentProcessingItems = new CostPaymentProcessingItemExportModel[0],
                EscalationOptions = MapEscalationOptions(project, result, resourceIdsByName)
            };

            // Start and finish come straight from the cash flow info, and activities are always
            // drawn from the cost schedule.
            return new CashFlowScenarioExportModel
            {
                NextUniqueActivityId = 1,
                Name = CashFlowScenarioName,
                ActivitySource = ActivitySource.CostSchedule,
                CalculationMethod = CashFlowCalculationMethod.QuantitiesOverTime,
                StartDate = cashFlowInfo.PrgStart,
                FinishDate = cashFlowInfo.PrgFin,
                PeriodLength = MapPeriodLength(cashFlowInfo.PrgPeriod),
                ScenarioOptions = options,
                IsActive = true
            };
        }

        public CashFlowScenarioEscalationOptionsExportModel MapEscalationOptions(IVOProject project, ImportResult result, IDictionary<string, Guid> resourceFolderIdsByName)
        {
            var escalationAppliedToSection = false;
            // Escalation counts toward sell values only when the summary string is non-blank and
            // element 18 of its parsed array is true. A non-boolean element or a shorter array
            // throws.
            if (project.ProjectSummary.SprdInfo.IsNotNullOrWhiteSpace())
            {
                escalationAppliedToSection = (bool)_arrayParser(project.ProjectSummary.SprdInfo).Parse()[18];
            }

            var escalationOptionsModel = new CashFlowScenarioEscalationOptionsExportModel
            {
                IsEscalationEnabled = project.EscalationEnabled, 
                IsEscalationIncludedInSellValues = escalationAppliedToSection,
                CodeSetEscalationOptions = CreateCodeExportModels(result, project)
            };

            // One parsed array per resource type, in the same order as the delays: Labour, Plant,
            // Material, Subcontract.
            var escResourceTypeDefaults = project.ResourceTypeEscalationDefaults.Select(esc => _arrayParser(esc).Parse()).ToArray();

            var resourceNodeModels = new List<CashFlowScenarioEscalationOptionsResourceNodeExportModel>();

            // Folder nodes for the four resource types come first and need at least four parsed
            // defaults; per-resource nodes follow.
            resourceNodeModels.AddRange(GenerateResourceTypeNodes(resourceFolderIdsByName, escResourceTypeDefaults));
            resourceNodeModels.AddRange(GenerateResourceNodes(project, result));

            escalationOptionsModel.ResourceNodeOptions = resourceNodeModels.ToArray();
            return escalationOptionsModel;
        }

        /// <summary>
        /// At most one option is produced, for the first code set only, and it is chosen by the
        /// single-letter allocation mode.
        /// </summary>
        private CashFlowScenarioCodeSetEscalationOptionExportModel[] CreateCodeExportModels(ImportResult result, IVOProject project)
        {
            var codeSets = result.Project.CodeSets;

            if (codeSets.IsNullOrEmpty())
            {
                return new CashFlowScenarioCodeSetEscalationOptionExportModel[0];
            }

            // This cannot be null, because the empty case has already returned.
            var importCodeSet = codeSets.FirstOrDefault();

            var escCodeAllocMode = project.EscalationCodeAllocationMode;
            var escAllocationCode = project.EscalationAllocationCode;

            // Mode 'S' assigns escalation to one code: the project's code id is translated through
            // CodeIdsByVoCodeId, and an empty mapped id leaves AllocatedToCodeId null.
            if (escCodeAllocMode == 'S')
            {
                var mappedCodeId = result.CodeIdsByVoCodeId.GetValueOrDefault(escAllocationCode);

                return new[]
                {
                    new CashFlowScenarioCodeSetEscalationOptionExportModel
                    {
                        CodeSetId = importCodeSet.Id,
                        EscalationAllocationType = CodeSetEscalationAllocationType.AssignEscalationToSpecificCode,
                        AllocatedToCodeId = mappedCodeId.IsEmpty() ? null : (Guid?)mappedCodeId
                    }
                };
            }

            // Mode 'W' defers to the code allocation itself, and any other letter yields no
            // option.
            if (escCodeAllocMode == 'W')
            {
                return new[]
                {
                    new CashFlowScenarioCodeSetEscalationOptionExportModel
                    {
                        CodeSetId = importCodeSet.Id,
                        EscalationAllocationType = CodeSetEscalationAllocationType.UseCodeAllocation
                    }
                };
            }

            return new CashFlowScenarioCodeSetEscalationOptionExportModel[0];
        }

        private IEnumerable<CashFlowScenarioEscalationOptionsResourceNodeExportModel> GenerateResourceNodes(IVOProject project, ImportResult result)
        {
            var resourceOptions = new List<CashFlowScenarioEscalationOptionsResourceNodeExportModel>();

            foreach (var resource in project.Resources)
            {
                // Resources without an escalation string are skipped before any parsing.
                if (resource.Escalate.IsNullOrWhiteSpace()) continue;

                // Each element of the parsed array must itself be an array, one dated row per
                // escalation step, or Cast throws.
                var escalationOptions = _arrayParser(resource.Escalate).Parse().Cast<object[]>().Select(MapOption).ToArray();

                var resourceNodeId = result.StubResourceIdByName.GetValueOrDefault(resource.ResName.Trim());

                // An empty stub id drops the resource, and the options already parsed for it are
                // discarded.
                if (resourceNodeId == Guid.Empty)
                {
                    continue;
                }

                resourceOptions.Add(new CashFlowScenarioEscalationOptionsResourceNodeExportModel
                {
                    ResourceNodeId = resourceNodeId,
                    EscalationValues = escalationOptions,
                    IsInheritingOptions = !escalationOptions.Any()
                });
            }

            return resourceOptions.ToArray();
        }

        private IEnumerable<CashFlowScenarioEscalationOptionsResourceNodeExportModel> GenerateResourceTypeNodes(IDictionary<string, Guid> resourceFolderIdsByName, object[][] escResourceTypeDefaults)
        {
            return new[]
            {
                new CashFlowScenarioEscalationOptionsResourceNodeExportModel
                {
                    // Folders are looked up by each resource type's description, and a missing one
                    // throws KeyNotFoundException. A type whose parsed defaults are empty is
                    // marked as inheriting.
                    ResourceNodeId = resourceFolderIdsByName[ResourceType.Labour.ToDescription()],
                    EscalationValues = escResourceTypeDefaults[0].Cast<object[]>().Select(MapOption).ToArray(),
                    IsInheritingOptions = !escResourceTypeDefaults[0].Cast<object[]>().Any()
                },
                new CashFlowScenarioEscalationOptionsResourceNodeExportModel
                {
                    ResourceNodeId = resourceFolderIdsByName[ResourceType.Plant.ToDescription()],
                    EscalationValues = escResourceTypeDefaults[1].Cast<object[]>().Select(MapOption).ToArray(),
                    IsInheritingOptions = !escResourceTypeDefaults[1].Cast<object[]>().Any()
                },
                new CashFlowScenarioEscalationOptionsResourceNodeExportModel
                {
                    ResourceNodeId = resourceFolderIdsByName[ResourceType.Material.ToDescription()],
                    EscalationValues = escResourceTypeDefaults[2].Cast<object[]>().Select(MapOption).ToArray(),
                    IsInheritingOptions = !escResourceTypeDefaults[2].Cast<object[]>().Any()
                },
                new CashFlowScenarioEscalationOptionsResourceNodeExportModel
                {
                    ResourceNodeId = resourceFolderIdsByName[ResourceType.Subcontract.ToDescription()],
                    EscalationValues = escResourceTypeDefaults[3].Cast<object[]>().Select(MapOption).ToArray(),
                    IsInheritingOptions = !escResourceTypeDefaults[3].Cast<object[]>().Any()
                }
            };
        }

        /// <summary>
        /// Reads a row laid out as date at index 0, percentage at index 1 and comment at index 4.
        /// The percentage is scaled to a fraction, so 5 becomes 0.05.
        /// </summary>
        private CashFlowScenarioResourceNodeEscalationOptionExportModel MapOption(object[] esc)
        {
            return new CashFlowScenarioResourceNodeEscalationOptionExportModel
            {
                Comment = (string) esc[4],
                Date = (DateTime) esc[0],
                PercentChange = MappingConverterExtensions.AsDecimal(esc[1]) / 100
            };
        }

        private CalendarExportModel CreateCalendar(IVOProject project, ImportResult result)
        {
            var calendarId = Guid.NewGuid();

            // The name is checked against existing calendars without regard to case and made
            // unique with the " ({0})" suffix format.
            var existingCalendarNames = result.Project.CashFlowSettings.Calendars.Select(c => c.Name);

            var calendarModel = new CalendarExportModel
            {
                Id = calendarId,
                Name = CalendarName.ToUniqueString(existingCalendarNames, StringComparison.CurrentCultureIgnoreCase, " ({0})"),
                WorkingDays = _workdaysMapper.GetWorkdays(project.Workdays),
                NonWorkingDays = new NonWorkingDayExportModel[0]

            };

            // The scenario's CalendarId refers to this entry, so it is added to the result before
            // being returned.
            result.Project.CashFlowSettings.Calendars.Add(calendarModel);

            return calendarModel;
        }

        /// <summary>
        /// The letters W, Q and Y choose week, quarter and year, and anything else, null included,
        /// falls back to month.
        /// </summary>
        private CashFlowPeriodLength MapPeriodLength(string periodLength)
        {
            switch (periodLength)
            {
                case "W":
                    return CashFlowPeriodLength.Week;
                case "Q":
                    return CashFlowPeriodLength.Quarter;
                case "Y":
                    return CashFlowPeriodLength.Year;
                case "M":
                default:
                    return CashFlowPeriodLength.Month;
            }
        }
    }
}
