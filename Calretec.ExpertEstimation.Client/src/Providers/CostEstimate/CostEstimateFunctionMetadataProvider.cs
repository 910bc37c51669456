/*
 * Gathers the tokens a cost estimate's formula may use, and the define values used in calculation.
 * LoadMetadata queries the server for the mode's functions and the take-off defines, and builds
 * the estimate's own question and managed defines from a cost schedule context. It then swaps all
 * three lists in under one lock. FunctionMetadata merges them into one sorted snapshot together
 * with the global defines, which it reads from the global defines provider on every call.
 * GetGlobalDefines and GetTakeOffDefines turn the global defines and the last loaded take-off
 * defines into GlobalVariables for the calculator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.ClientInfrastructure.Functions.FunctionMetadata.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.Providers.CostEstimate
{
    /// <summary>
    /// The functions and defines a cost estimate's formulas may use: the server's cost estimate
    /// functions for the estimate's mode, the project's global and take-off defines and the
    /// estimate's own question and managed defines. It also gives the global and take-off define
    /// values the client-side calculator runs with.
    /// </summary>
    public class CostEstimateFunctionMetadataProvider : ICostEstimateFunctionMetadataProvider
    {
        /// <summary>
        /// Creates a provider bound to the given lock scope, the value LockScope holds until
        /// SetLockScope changes it.
        /// </summary>
        public delegate CostEstimateFunctionMetadataProvider Factory(Guid lockScope);

        private readonly IFunctionMetadataQueryService _functionMetadataQueryService;
        private readonly IGlobalDefinesProvider _globalDefinesProvider;
        private readonly ITakeOffDefineQueryService _takeOffDefineQueryService;
        private readonly DefineTokenMetadataViewModel.GlobalDefineFactory _globalDefineMetadataFactory;
        private readonly object _metadataLock = new object();

        private List<TokenMetadataViewModel> _functions = new List<TokenMetadataViewModel>();
        private List<TokenMetadataViewModel> _estimateDefines = new List<TokenMetadataViewModel>();
        /// <summary>
        /// Held as DTOs; FunctionMetadata and GetTakeOffDefines both read this one list.
        /// </summary>
        private List<DefineTokenMetadataDto> _takeOffDefines = new List<DefineTokenMetadataDto>();

        public CostEstimateFunctionMetadataProvider(Guid lockScope,
            IFunctionMetadataQueryService functionMetadataQueryService,
            IGlobalDefinesProvider globalDefinesProvider,
            ITakeOffDefineQueryService takeOffDefineQueryService,
            DefineTokenMetadataViewModel.GlobalDefineFactory globalDefineMetadataFactory)
        {
            LockScope = lockScope;
            _functionMetadataQueryService = functionMetadataQueryService;
            _globalDefinesProvider = globalDefinesProvider;
            _takeOffDefineQueryService = takeOffDefineQueryService;
            _globalDefineMetadataFactory = globalDefineMetadataFactory;
        }

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        /// <summary>
        /// Functions first, then the defines; a take-off define hides a global define of the same
        /// name, as it does in the calculation.
        /// </summary>
        public IEnumerable<TokenMetadataViewModel> FunctionMetadata
        {
            get
            {
                lock (_metadataLock)
                {
                    // Take-off view models are rebuilt on every read, so each call returns new
                    // instances.
                    var takeOffDefines = _takeOffDefines.Select(d => new TokenMetadataViewModel(d)).ToList();
                    // Global defines come from the global defines provider at read time, not from
                    // LoadMetadata; the name match ignores case, so a take-off define "Rate" hides
                    // a global "RATE".
                    var globalDefines = _globalDefinesProvider.Defines
                        .Select(d => (TokenMetadataViewModel)_globalDefineMetadataFactory(d))
                        .Where(g => !takeOffDefines.Any(t => string.Equals(t.Name, g.Name, StringComparison.OrdinalIgnoreCase)));

                    // The result is sorted by name with the default string ordering and copied to
                    // an array, so callers never see the lists change under them.
                    return _functions
                        .Concat(globalDefines)
                        .Concat(takeOffDefines)
                        .Concat(_estimateDefines)
                        .OrderBy(f => f.Name)
                        .ToArray();
                }
            }
        }

        public void LoadMetadata(CostEstimateFunctionMetadataContext context)
        {
            var scheduleContext = context as CostScheduleCostEstimateFunctionMetadataContext;
            // Any other context runs as a Quantity estimate that is not an overhead item and gets
            // no question or managed defines.
            var mode = scheduleContext?.Mode ?? CostEstimateCalculationMode.Quantity;

            // This server call and the one below run outside the lock; overhead functions are
            // requested only for a schedule context that is not the direct cost schedule.
            var functions = _functionMetadataQueryService.GetCostEstimateFunctions(new GetCostEstimateFunctionsRequest
            {
                Mode = mode,
                IsOverheadCostScheduleItemCostEstimate = scheduleContext != null && !scheduleContext.IsDirectCostSchedule
            }).FunctionMetadata;

            var takeOffDefines = _takeOffDefineQueryService
                .GetTakeOffDefineFunctionMetadata(new TakeOffDefineFunctionMetadataRequest())
                .TokenMetadataDtos;

            var estimateDefines = new List<TokenMetadataViewModel>();
            if (scheduleContext?.QuestionDefines != null)
            {
                // Question defines get a '#' prefix and fall back to their default value when no
                // value is set, so a define "Height" with a null Value becomes "#Height" carrying
                // its DefaultValue.
                estimateDefines.AddRange(scheduleContext.QuestionDefines.Defines.Select(d => new TokenMetadataViewModel(new DefineTokenMetadataDto
                {
                    Name = "#" + d.Name,
                    Description = d.Question,
                    Value = d.Value ?? d.DefaultValue,
                    DefineType = DefineType.Question
                })));
            }

            if (scheduleContext?.ManagedDefines != null)
            {
                estimateDefines.AddRange(scheduleContext.ManagedDefines.Defines.Select(d => new TokenMetadataViewModel(new DefineTokenMetadataDto
                {
                    Name = "#" + d.Name,
                    Description = d.Description,
                    Value = d.Value,
                    DefineType = DefineType.Managed
                })));
            }

            // All three lists are replaced together, so a reader never mixes functions from one
            // load with defines from another; a null function or take-off list becomes empty.
            lock (_metadataLock)
            {
                _functions = (functions ?? new List<FunctionTokenMetadataDto>()).Select(f => new TokenMetadataViewModel(f)).ToList();
                _takeOffDefines = takeOffDefines ?? new List<DefineTokenMetadataDto>();
                _estimateDefines = estimateDefines;
            }
        }

        public GlobalVariables GetGlobalDefines()
        {
            var globalVariables = new GlobalVariables();
            // Builds a fresh set from the provider's current defines on each call, including each
            // define's reference.
            foreach (var define in _globalDefinesProvider.Defines)
            {
                globalVariables.SetValue(define.Name, define.Value, define.Description, define.Reference);
            }

            return globalVariables;
        }

        /// <summary>
        /// The take-off define values as last loaded by LoadMetadata (their names carry no '#').
        /// </summary>
        public GlobalVariables GetTakeOffDefines()
        {
            var takeOffVariables = new GlobalVariables();
            lock (_metadataLock)
            {
                foreach (var define in _takeOffDefines)
                {
                    // TrimStart removes every leading '#', so "#Area" is stored as "Area"; unlike
                    // the global defines, no reference is passed.
                    takeOffVariables.SetValue(define.Name.TrimStart('#'), define.Value, define.Description);
                }
            }

            return takeOffVariables;
        }
    }
}
