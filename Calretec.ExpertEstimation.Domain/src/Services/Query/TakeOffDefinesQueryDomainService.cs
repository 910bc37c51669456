/*
 * Reads a project's take-off defines, which are named numeric values held in take-off sets, and
 * turns them into DTOs, calculation variables and expression-language token metadata. The prorata
 * path takes an incoming take-off update and compares each define total against the stored value.
 * For the defines that changed, it scans the direct and overhead cost schedule calculation results
 * for items that reference those defines. It re-evaluates each such item's formula with the new
 * values and reports the items whose quantity would change. Every call to GetTakeOffDefines reads
 * the take-off set repository again, and recalculation does so once per item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Exceptions.CostSchedules;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.WebServices.TakeOff;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    /// <summary>
    /// Query-only service: no method here writes back to any repository, each one only reads and
    /// projects.
    /// </summary>
    public class TakeOffDefinesQueryDomainService : DomainService, ITakeOffDefinesQueryDomainService
    {
        private readonly ITakeOffSetRepository _takeOffSetRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        /// <summary>
        /// Typed for the direct item context, but GetOverheadItemsEligibleForProrata also uses it
        /// to parse overhead item formulas.
        /// </summary>
        private readonly IFormulaFactory<DirectCostScheduleItemCalculationContext> _formulaFactory;
        private readonly ICostScheduleLineFormulaExecutor _costScheduleLineFormulaExecutor;
        private readonly IGlobalDefinesQueryDomainService _globalDefineQueryDomainService;

        public TakeOffDefinesQueryDomainService(
            ITakeOffSetRepository takeOffSetRepository,
            IGlobalDefinesQueryDomainService globalDefineQueryDomainService,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IFormulaFactory<DirectCostScheduleItemCalculationContext> formulaFactory,
            ICostScheduleLineFormulaExecutor costScheduleLineFormulaExecutor)
        {
            _takeOffSetRepository = takeOffSetRepository;
            _globalDefineQueryDomainService = globalDefineQueryDomainService;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _formulaFactory = formulaFactory;
            _costScheduleLineFormulaExecutor = costScheduleLineFormulaExecutor;
        }

        /// <summary>
        /// Loads every take-off set in the project and picks one take-off by id. If no take-off
        /// matches, it returns a DTO with none of its properties set by this method. VersionHash is
        /// the version of the whole take-off set collection, not of the single take-off.
        /// </summary>
        public TakeOffDefineListDto GetTakeOffDefines(Guid projectId, Guid takeOffId)
        {
            var takeOffSets = _takeOffSetRepository.GetForRead(projectId);

            var takeOff = takeOffSets.Items.FirstOrDefault(i => i.Id == takeOffId);

            if (takeOff != null)
            {
                var takeOffList = new List<GlobalDefineDto>();
                takeOffList.AddRange(takeOff.TakeOffDefineList.Items.Select(define => new GlobalDefineDto()
                {
                    Name = define.Name,
                    Description = define.Description,
                    Value = define.Value
                }));

                return new TakeOffDefineListDto()
                {
                    TakeOffId = takeOffId,
                    VersionHash = takeOffSets.Version,
                    TakeOffDefines = takeOffList
                };
            }

            return new TakeOffDefineListDto();
        }

        public ProrataEligibleItemDto[] GetItemsEligibileForProrata(Guid projectId,
                                                                    Guid takeOffSetId,
                                                                    UpdateTakeOffDto updateTakeOffDto, string takeOffSetReferenceName)
        {
            var response = new List<ProrataEligibleItemDto>();
            // ToDictionary throws if two stored defines share a name. It also throws if two update
            // lines share an id on the next line.
            var originalDefinesLookup = GetTakeOffDefines(projectId, takeOffSetId).TakeOffDefines.ToDictionary(d => d.Name, d => d.Value);
            var linesLookup = updateTakeOffDto.Lines.ToDictionary(l => l.Id);
            var incomingDefinesLookup = new Dictionary<string, decimal>();
            var defineNamesToCheck = new List<string>();
            foreach (var kvp in linesLookup)
            {
                // Only lines with a non-blank Define and a non-null Total take part; every other
                // line is ignored.
                if (kvp.Value.Define.IsNotNullOrWhiteSpace())
                {
                    if (kvp.Value.Total != null)
                    {
                        // Prefixes the define with the take-off set reference name, so reference
                        // "Walls" and define "Area" give "Walls.Area". A second line producing the
                        // same composed name makes Add throw.
                        var definename = $"{takeOffSetReferenceName}.{kvp.Value.Define}";
                        incomingDefinesLookup.Add(definename, (decimal)kvp.Value.Total);
                        // A name that isn't stored yet still goes into incomingDefinesLookup, but
                        // it never joins the check list, so it can't trigger an item scan.
                        if (originalDefinesLookup.ContainsKey(definename))
                        {
                            // Check for differences.
                            if (originalDefinesLookup[definename] != (decimal)kvp.Value.Total)
                            {
                                defineNamesToCheck.Add(definename);
                            }
                        }
                    }
                }
            }

            // Both passes append to the same list, so direct items always come before overhead
            // items in the result.
            GetDirectItemsEligibleForProrata(projectId, defineNamesToCheck.ToArray(), incomingDefinesLookup, response);
            GetOverheadItemsEligibleForProrata(projectId, defineNamesToCheck.ToArray(), incomingDefinesLookup, response);

            return response.ToArray();
        }

        /// <summary>
        /// Selects calculation results whose referenced defines include a take-off-scope define
        /// named in the check list. It then recomputes each matching item's quantity from its
        /// schedule formula and adds the item only when the quantity differs.
        /// </summary>
        private void GetDirectItemsEligibleForProrata(Guid projectId, string[] defineNamesToCheck, Dictionary<string, decimal> incomingDefinesLookup, List<ProrataEligibleItemDto> response)
        {
            DirectCostScheduleCalculationResults calculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            DirectCostSchedule costSchedule = _directCostScheduleRepository.GetForRead(projectId);

            foreach (var itemCalcResult in calculationResults.ItemsById.Values
                .Where(l => l.ReferencedDefines.Values.Any(d => d.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name))))
            {
                // Calculation results and the schedule must stay in step: a result id with no
                // schedule item throws instead of being skipped.
                if (!costSchedule.ItemsById.TryGetValue(itemCalcResult.Id, out IDirectCostScheduleItem item))
                {
                    throw new DirectCostScheduleItemNotFoundException(itemCalcResult.Id);
                }
                var originalQuantity = item.Quantity;
                var formula = _formulaFactory.Create(item.Formula);
                // Blank formulas and summation formulas are skipped, so those items are never
                // reported even when they reference a changed define.
                if (formula.Text.IsNotNullOrWhiteSpace() && !formula.IsSummationFormula)
                {
                    // Each call rebuilds the full variable set, re-reading global defines and all
                    // take-off sets for every matching item.
                    var newQuantity = CalculateQuantity(projectId, formula.Text, incomingDefinesLookup);

                    // A null result from the executor differs from any non-null original quantity,
                    // so that item is reported with a null NewQuantity.
                    if (originalQuantity != newQuantity)
                    {
                        var prorataItem = new ProrataEligibleItemDto()
                        {
                            Id = itemCalcResult.Id,
                            NewQuantity = newQuantity,
                            OriginalQuantity = originalQuantity,
                            ScheduleName = "Direct",
                            LineNumber = item.LineNumber
                        };

                        response.Add(prorataItem);
                    }
                }
            }
        }
        /// <summary>
        /// Works like the direct pass but over the overhead schedule and its results, and labels
        /// the items "Overhead". A missing schedule item throws the overhead-specific exception.
        /// </summary>
        private void GetOverheadItemsEligibleForProrata(Guid projectId, string[] defineNamesToCheck, Dictionary<string, decimal> incomingDefinesLookup, List<ProrataEligibleItemDto> response)
        {
            OverheadCostScheduleCalculationResults calculationResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);
            OverheadCostSchedule costSchedule = _overheadCostScheduleRepository.GetForRead(projectId);

            foreach (var itemCalcResult in calculationResults.ItemsById.Values
                .Where(l => l.ReferencedDefines.Values.Any(d => d.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name))))
            {
                if (!costSchedule.ItemsById.TryGetValue(itemCalcResult.Id, out IOverheadCostScheduleItem item))
                {
                    throw new OverheadCostScheduleItemNotFoundException(itemCalcResult.Id);
                }
                var originalQuantity = item.Quantity;
                var formula = _formulaFactory.Create(item.Formula);
                if (formula.Text.IsNotNullOrWhiteSpace() && !formula.IsSummationFormula)
                {
                    var newQuantity = CalculateQuantity(projectId, formula.Text, incomingDefinesLookup);

                    if (originalQuantity != newQuantity)
                    {
                        var prorataItem = new ProrataEligibleItemDto()
                        {
                            Id = itemCalcResult.Id,
                            NewQuantity = newQuantity,
                            OriginalQuantity = originalQuantity,
                            ScheduleName = "Overhead",
                            LineNumber = item.LineNumber
                        };

                        response.Add(prorataItem);
                    }
                }
            }
        }

        /// <summary>
        /// Evaluates one formula text against the project's variables with changed take-off values
        /// substituted. The line formula executor fills a fresh, discarded result object and
        /// returns the quantity.
        /// </summary>
        private decimal? CalculateQuantity(Guid projectId, string formula, Dictionary<string, decimal> changedVariables)
        {
            var context = new CostScheduleCalculationContext(formula, GetGlobalVariables(projectId, changedVariables), _costScheduleLineFormulaExecutor);
            return context.LineFormulaExecutor.Execute(context, new CostScheduleLineCalculationResult());
        }
        /// <summary>
        /// Builds the variable set in two groups. System variables come from the project's global
        /// defines, when present. Take-off variables come from the defines of every take-off set,
        /// with stored values overridden by changedVariables.
        /// </summary>
        private Variables GetGlobalVariables(Guid projectId, Dictionary<string, decimal> changedVariables)
        {
            var systemVariables = new GlobalVariables();

            var globalDefines = _globalDefineQueryDomainService.GetGlobalDefines(projectId);
            if (globalDefines != null)
            {
                foreach (var gVar in globalDefines.GlobalDefines)
                {
                    systemVariables.SetValue(gVar.Name, gVar.Value, description: gVar.Description, reference: gVar.Reference);
                }
            }

            var takeOffDefines = new List<GlobalDefineDto>();
            var takeOffDefineList = this.GetTakeOffDefines(projectId);

            if (takeOffDefineList != null)
            {
                // Flattens defines from all take-off sets in the project, not only the one being
                // updated.
                takeOffDefines.ReplaceWith(takeOffDefineList.TakeOffDefineList.TakeOffDefines);
            }

            var takeOffSetVariables = new GlobalVariables();
            foreach (var tVar in takeOffDefines.ToArray())
            {
                // Only names already stored can be overridden; a name that appears only in
                // changedVariables is never added.
                if (!changedVariables.ContainsKey(tVar.Name))
                {
                    takeOffSetVariables.SetValue(tVar.Name, tVar.Value, tVar.Description);
                }
                else
                {
                    // An overridden define loses its description. For example, stored "Walls.Area"
                    // = 12.5 with a changed value of 15 becomes 15 with an empty description.
                    takeOffSetVariables.SetValue(tVar.Name, changedVariables[tVar.Name], string.Empty);
                }
            }
            // System variables take the first slot and take-off variables the fourth; the other
            // four slots are left null.
            return new Variables(systemVariables, null, null, takeOffSetVariables, null, null);
        }

        /// <summary>
        /// Exposes the stored take-off defines as variables without any overrides. It returns an
        /// empty GlobalVariables when there are no defines.
        /// </summary>
        public GlobalVariables GetTakeOffDefineGlobalVariables(Guid projectId)
        {
            // fetch the defines from our store
            TakeOffDefineListDto takeOffDefines = this.GetTakeOffDefines(projectId).TakeOffDefineList;
            var takeOffSetVariables = new GlobalVariables();

            if (takeOffDefines != null && !takeOffDefines.TakeOffDefines.IsNullOrEmpty())
            {
                foreach (var altDefine in takeOffDefines.TakeOffDefines)
                {
                    takeOffSetVariables.SetValue(altDefine.Name, altDefine.Value, altDefine.Description);
                }
            }

            return takeOffSetVariables;
        }

        /// <summary>
        /// Merges the defines of every take-off set into one list. Guid.Empty as TakeOffId marks
        /// that the list belongs to no single take-off, and the same name found in two sets stays
        /// as two entries.
        /// </summary>
        public TakeOffDefineListResponse GetTakeOffDefines(Guid projectId)
        {
            var takeOffSets = _takeOffSetRepository.GetForRead(projectId);
            var takeOffList = new List<GlobalDefineDto>();
            foreach (var takeOff in takeOffSets.Items)
            {
                takeOffList.AddRange(takeOff.TakeOffDefineList.Items.Select(define => new GlobalDefineDto()
                {
                    Name = define.Name,
                    Description = define.Description,
                    Value = define.Value
                }));
            }

            var takeOffSetDefine = new TakeOffDefineListDto()
            {
                TakeOffId = Guid.Empty,
                VersionHash = takeOffSets.Version,
                TakeOffDefines = takeOffList
            };

            return new TakeOffDefineListResponse()
            {
                TakeOffDefineList = takeOffSetDefine
            };
        }

        /// <summary>
        /// Lists every take-off define in the project as token metadata for the expression
        /// language, keeping the order of the sets and of the defines within them.
        /// </summary>
        public DefineTokenMetadataDto[] GetTakeOffDefineFunctionMetadata(Guid projectId)
        {
            var takeOffSets = _takeOffSetRepository.GetForRead(projectId);
            var articleDefines = new List<DefineTokenMetadataDto>();
            foreach (var takeOff in takeOffSets.Items)
            {
                articleDefines.AddRange(takeOff.TakeOffDefineList.Items.Select(ToFunctionMetadataDto));
            }

            return articleDefines.ToArray();
        }


        private DefineTokenMetadataDto ToFunctionMetadataDto(ITakeOffDefine td)
        {
            // Tokens refer to defines with a leading '#', so a define named "Area" is offered as
            // "#Area", typed as a take-off define.
            return new DefineTokenMetadataDto()
            {
                Name = $@"#{td.Name}",
                Description = td.Description,
                Value = td.Value,
                DefineType = DefineType.TakeOff
            };
        }
    }
}
