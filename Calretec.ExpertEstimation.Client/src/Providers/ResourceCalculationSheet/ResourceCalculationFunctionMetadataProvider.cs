/*
 * Gathers the names a resource calculation sheet formula can refer to: function metadata from the
 * server, the sheet's managed defines and the project's global defines. LoadMetadata builds the
 * first two as new lists and swaps them in together under _metadataLock. FunctionMetadata converts
 * the global defines through their provider on every read, merges all three and returns a
 * name-sorted array. A read before any load yields the global defines alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.Providers.ResourceCalculationSheet;

/// <summary>
/// The functions and defines a resource calculation sheet's formulas may use: the server's
/// calculation sheet functions, the project's global defines and the sheet's managed defines.
/// </summary>
public class ResourceCalculationFunctionMetadataProvider : IResourceCalculationFunctionMetadataProvider
{
    private readonly IFunctionMetadataQueryService _functionMetadataQueryService;
    private readonly IGlobalDefinesProvider _globalDefinesProvider;
    private readonly DefineTokenMetadataViewModel.GlobalDefineFactory _globalDefineMetadataFactory;
    /// <summary>
    /// Guards the swap of _functions and _sheetDefines, so a reader never pairs the functions of
    /// one load with the defines of another.
    /// </summary>
    private readonly object _metadataLock = new object();

    /// <summary>
    /// Replaced whole by LoadMetadata and never changed in place. Starting empty lets
    /// FunctionMetadata run before a load.
    /// </summary>
    private List<TokenMetadataViewModel> _functions = new List<TokenMetadataViewModel>();
    private List<TokenMetadataViewModel> _sheetDefines = new List<TokenMetadataViewModel>();

    public ResourceCalculationFunctionMetadataProvider(IFunctionMetadataQueryService functionMetadataQueryService,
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
    /// Functions first, then the global defines and the sheet's managed defines, by name.
    /// </summary>
    public IEnumerable<TokenMetadataViewModel> FunctionMetadata
    {
        get
        {
            lock (_metadataLock)
            {
                // Global defines are not cached here: each read builds them fresh through the
                // factory, so a changed define shows without reloading. The sort covers the merged
                // sequence as a whole, so a define can fall between two functions. ToArray runs
                // inside the lock, so the caller enumerates a fixed copy.
                return _functions
                    .Concat(_globalDefinesProvider.Defines.Select(d => (TokenMetadataViewModel)_globalDefineMetadataFactory(d)))
                    .Concat(_sheetDefines)
                    .OrderBy(f => f.Name)
                    .ToArray();
            }
        }
    }

    public void LoadMetadata(Guid calculationSheetId, IManagedDefines managedDefines)
    {
        // The server call happens before the lock is taken, so readers are not held up while it
        // runs.
        var functions = _functionMetadataQueryService
            .GetResourceCalculationSheetFunctions(new GetResourceCalculationSheetFunctionsRequest())
            .FunctionMetadata;

        // A null managedDefines gives no sheet defines. Each name gets a "#" prefix, so a define
        // named Rate becomes the token #Rate.
        var sheetDefines = (managedDefines?.Defines ?? Enumerable.Empty<IManagedDefine>())
            .Select(d => new TokenMetadataViewModel(new DefineTokenMetadataDto
            {
                Name = "#" + d.Name,
                Description = d.Description,
                Value = d.Value,
                DefineType = DefineType.Managed
            }))
            .ToList();

        lock (_metadataLock)
        {
            // A null function list from the server counts as empty.
            _functions = (functions ?? new List<FunctionTokenMetadataDto>()).Select(f => new TokenMetadataViewModel(f)).ToList();
            _sheetDefines = sheetDefines;
        }
    }
}
