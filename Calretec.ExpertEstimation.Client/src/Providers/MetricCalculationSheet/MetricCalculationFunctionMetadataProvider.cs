/*
 * Gathers the tokens a metric calculation sheet formula may reference by merging function metadata
 * fetched from the server with the current global defines. LoadMetadata fetches the functions and
 * swaps the cached list under a lock. FunctionMetadata reads that cache under the same lock, adds
 * one view model per define and returns a sorted array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.Providers.MetricCalculationSheet;

/// <summary>
/// The functions and defines a metric calculation sheet's formulas may use: the server's metric
/// calculation sheet functions and the project's global defines.
/// </summary>
public class MetricCalculationFunctionMetadataProvider : IMetricCalculationFunctionMetadataProvider
{
    private readonly IFunctionMetadataQueryService _functionMetadataQueryService;
    private readonly IGlobalDefinesProvider _globalDefinesProvider;
    private readonly DefineTokenMetadataViewModel.GlobalDefineFactory _globalDefineMetadataFactory;
    private readonly object _metadataLock = new object();

    /// <summary>
    /// Starts empty, so before LoadMetadata runs, FunctionMetadata yields only the defines.
    /// </summary>
    private List<TokenMetadataViewModel> _functions = new List<TokenMetadataViewModel>();

    public MetricCalculationFunctionMetadataProvider(IFunctionMetadataQueryService functionMetadataQueryService,
        IGlobalDefinesProvider globalDefinesProvider,
        DefineTokenMetadataViewModel.GlobalDefineFactory globalDefineMetadataFactory)
    {
        _functionMetadataQueryService = functionMetadataQueryService;
        _globalDefinesProvider = globalDefinesProvider;
        _globalDefineMetadataFactory = globalDefineMetadataFactory;
    }

    public Guid LockScope { get; private set; }

    public void SetLockScope(Guid lockScope)
    {
        LockScope = lockScope;
    }

    /// <summary>
    /// Functions first, then the global defines, by name.
    /// </summary>
    public IEnumerable<TokenMetadataViewModel> FunctionMetadata
    {
        get
        {
            lock (_metadataLock)
            {
                // Sorting interleaves both sources by name, so a function named "Sum" and a define
                // named "Rate" come out as Rate, Sum. ToArray enumerates inside the lock and hands
                // callers a fixed snapshot.
                return _functions
                    .Concat(_globalDefinesProvider.Defines.Select(d => (TokenMetadataViewModel)_globalDefineMetadataFactory(d)))
                    .OrderBy(f => f.Name)
                    .ToArray();
            }
        }
    }

    public void LoadMetadata(Guid calculationSheetId)
    {
        // The service call runs outside the lock so a slow request does not block readers. Only
        // the swap below is locked.
        var functions = _functionMetadataQueryService
            .GetMetricCalculationSheetFunctions(new GetMetricCalculationSheetFunctionsRequest())
            .FunctionMetadata;

        lock (_metadataLock)
        {
            // A null function list from the service becomes empty, which clears any earlier
            // functions.
            _functions = (functions ?? new List<FunctionTokenMetadataDto>()).Select(f => new TokenMetadataViewModel(f)).ToList();
        }
    }
}
