using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Providers.Units.Managers;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Units;
using Calretec.ExpertEstimation.Dtos.ServerPolicies;
using Calretec.ExpertEstimation.Dtos.Units;
using Calretec.ExpertEstimation.Dtos.Units.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.WebServices.Messages.ServerPolicies;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;

namespace Calretec.ExpertEstimation.Client.Providers.Units;

/// <summary>
/// The units in use in the open project per area, loaded from the server's units query into the
/// units managers of each area, and the server's unit policy: an area whose policy is enforced
/// offers only the policy's units. When a unit changes anywhere, the lists are queried again and
/// a change is published (LocalUnitsUpdated, and LocalResourceUnitsUpdated when the resources'
/// units changed).
/// </summary>
public class UnitsProvider : IUnitsProvider,
    IHandle<ResourceUnitsChangedMessage>,
    IHandle<ResourceUnitPerUnitAddedMessage>,
    IHandle<ResourceUnitPerUnitChangedMessage>,
    IHandle<ResourceUnitPerUnitRemovedMessage>,
    IHandle<DirectCostScheduleItemUnitsChangedMessage>,
    IHandle<OverheadCostScheduleItemUnitsChangedMessage>,
    IHandle<MatrixUnitChangedMessage>,
    IHandle<TakeOffItemUnitsChangedMessage>,
    IHandle<ServerPoliciesUnitsChangedMessage>
{
    private static readonly UnitsSection[] SingleSections =
    {
        UnitsSection.BaseResources, UnitsSection.GroupResources, UnitsSection.DirectCostSchedule,
        UnitsSection.OverheadCostSchedule, UnitsSection.CodeSet, UnitsSection.Matrices, UnitsSection.TakeOff
    };

    private readonly IClientEventBroker _clientEventBroker;
    private readonly IUnitsQueryService _unitsQueryService;
    // Lazy: the area managers read the schedule, resource and matrix providers, which are only
    // needed once units are loaded.
    private readonly Lazy<IEnumerable<IUnitsManager>> _unitsManagers;
    private readonly ServerPolicyUnitsManager _serverPolicyUnitsManager;
    private readonly object _lock = new object();
    private readonly object _reloadLock = new object();
    private volatile bool _reloadRequested;

    private UnitsInfoDto _unitsInfo = new UnitsInfoDto();

    public UnitsProvider(IClientEventBroker clientEventBroker, IUnitsQueryService unitsQueryService,
        Lazy<IEnumerable<IUnitsManager>> unitsManagers, ServerPolicyUnitsManager serverPolicyUnitsManager)
    {
        _clientEventBroker = clientEventBroker;
        _unitsQueryService = unitsQueryService;
        _unitsManagers = unitsManagers;
        _serverPolicyUnitsManager = serverPolicyUnitsManager;
    }

    public bool IsLoaded { get; private set; }

    /// <summary>
    /// Every unit the project uses anywhere, and the units of each enforced policy.
    /// </summary>
    public IEnumerable<string> Units
    {
        get
        {
            lock (_lock)
            {
                var units = _unitsInfo.ResourceUnits
                    .Concat(_unitsInfo.ResourceUnitsPerUnitUnits)
                    .Concat(_unitsInfo.CarbonProfileUnits)
                    .Concat(SingleSections.SelectMany(GetUnitsForSingleSection));
                return Sorted(units);
            }
        }
    }

    /// <summary>
    /// The units of the project's resources (all types).
    /// </summary>
    public IEnumerable<string> AllResourceUnits
    {
        get
        {
            lock (_lock)
            {
                return Sorted(_unitsInfo.ResourceUnits);
            }
        }
    }

    /// <summary>
    /// A section holding several flags (e.g. Resource | Labor) offers the units of each.
    /// </summary>
    public IEnumerable<string> GetUnitsAvailableInArea(UnitsSection section)
    {
        lock (_lock)
        {
            return Sorted(SingleSections.Where(s => (section & s) == s).SelectMany(GetUnitsForSingleSection));
        }
    }

    /// <summary>
    /// For a section holding several flags, the policy counts as enforced only when it is
    /// enforced for each of them.
    /// </summary>
    public bool IsPolicyEnforcedForSection(UnitsSection unitsSection)
    {
        lock (_lock)
        {
            var sections = SingleSections.Where(s => (unitsSection & s) == s).ToArray();
            return sections.Length > 0 && sections.All(_serverPolicyUnitsManager.IsPolicyEnforcedForSection);
        }
    }

    public void Clear()
    {
        lock (_lock)
        {
            _unitsInfo = new UnitsInfoDto();
            _serverPolicyUnitsManager.ClearUnits();
            if (_unitsManagers.IsValueCreated)
            {
                foreach (var manager in _unitsManagers.Value) manager.ClearUnits();
            }

            IsLoaded = false;
        }
    }

    public void Load(CancellationToken cancelToken)
    {
        if (cancelToken.IsCancellationRequested) return;

        LoadFromServer();
        IsLoaded = true;
        _clientEventBroker.PublishClientMessage(new UnitsProviderLoadedClientMessage());
    }

    private void LoadFromServer()
    {
        var unitsInfo = _unitsQueryService.GetUnits(new GetUnitsRequest()).UnitsInfo ?? new UnitsInfoDto();

        lock (_lock)
        {
            _unitsInfo = unitsInfo;
            foreach (var manager in _unitsManagers.Value)
            {
                manager.ClearUnits();
                manager.LoadUnits(unitsInfo);
            }

            _serverPolicyUnitsManager.LoadUnits(unitsInfo.PolicyUnits ?? new ServerPoliciesUnitsConfigurationDto());
        }
    }

    /// <summary>
    /// Changes arriving while a query runs (a paste sends many) are answered by one more query.
    /// </summary>
    private void Reload()
    {
        _reloadRequested = true;
        while (_reloadRequested && Monitor.TryEnter(_reloadLock))
        {
            try
            {
                while (_reloadRequested)
                {
                    _reloadRequested = false;
                    ReloadOnce();
                }
            }
            finally
            {
                Monitor.Exit(_reloadLock);
            }
        }
    }

    /// <summary>
    /// Queries the units again and tells the lookups when anything changed.
    /// </summary>
    private void ReloadOnce()
    {
        if (!IsLoaded) return;

        var unitsBefore = Units.ToArray();
        var resourceUnitsBefore = AllResourceUnits.ToArray();
        var sectionsBefore = SingleSections.Select(s => GetUnitsAvailableInArea(s).ToArray()).ToArray();

        LoadFromServer();

        var sectionsAfter = SingleSections.Select(s => GetUnitsAvailableInArea(s).ToArray()).ToArray();
        var sectionsChanged = sectionsBefore.Where((units, i) => !units.SequenceEqual(sectionsAfter[i])).Any();
        if (sectionsChanged || !unitsBefore.SequenceEqual(Units))
        {
            _clientEventBroker.PublishClientMessage(new LocalUnitsUpdatedClientMessage());
        }

        if (!resourceUnitsBefore.SequenceEqual(AllResourceUnits))
        {
            _clientEventBroker.PublishClientMessage(new LocalResourceUnitsUpdatedClientMessage());
        }
    }

    /// <summary>
    /// The policy's units where it is enforced, else the units the area uses: kept by the area's
    /// managers where there are any, else as the server listed them.
    /// </summary>
    private IEnumerable<string> GetUnitsForSingleSection(UnitsSection section)
    {
        if (_serverPolicyUnitsManager.IsPolicyEnforcedForSection(section))
        {
            return _serverPolicyUnitsManager.GetUnits(section);
        }

        var managers = _unitsManagers.Value.Where(m => m.ManagesUnitsFor(section)).ToArray();
        if (managers.Any())
        {
            return managers.SelectMany(m => m.Units);
        }

        switch (section)
        {
            case UnitsSection.BaseResources:
                return _unitsInfo.ResourceUnits;
            case UnitsSection.CodeSet:
                return _unitsInfo.CodeSetCodeUnits.SelectMany(c => c.CodeUnits ?? new List<string>());
            case UnitsSection.TakeOff:
                return _unitsInfo.TakeOffUnits;
            default:
                return Enumerable.Empty<string>();
        }
    }

    private static string[] Sorted(IEnumerable<string> units)
    {
        return units.Where(u => !string.IsNullOrWhiteSpace(u)).Distinct().OrderBy(u => u).ToArray();
    }

    [HandleInBackground]
    public void Handle(ResourceUnitsChangedMessage message) => Reload();

    [HandleInBackground]
    public void Handle(ResourceUnitPerUnitAddedMessage message) => Reload();

    [HandleInBackground]
    public void Handle(ResourceUnitPerUnitChangedMessage message) => Reload();

    [HandleInBackground]
    public void Handle(ResourceUnitPerUnitRemovedMessage message) => Reload();

    [HandleInBackground]
    public void Handle(DirectCostScheduleItemUnitsChangedMessage message) => Reload();

    [HandleInBackground]
    public void Handle(OverheadCostScheduleItemUnitsChangedMessage message) => Reload();

    [HandleInBackground]
    public void Handle(MatrixUnitChangedMessage message) => Reload();

    [HandleInBackground]
    public void Handle(TakeOffItemUnitsChangedMessage message) => Reload();

    [HandleInBackground]
    public void Handle(ServerPoliciesUnitsChangedMessage message) => Reload();
}
