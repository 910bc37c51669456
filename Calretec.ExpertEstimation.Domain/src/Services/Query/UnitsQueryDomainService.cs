/*
 * Gathers, for one project, the distinct non-empty unit strings used in each kind of estimating
 * data, and pairs them with the server-wide unit policy settings. GetUnits is the only public
 * entry point. It loads the resource schedule once and hands it to two static helpers, while every
 * other helper reads its own aggregate by project id through the matching repository. Each helper
 * flattens its items to their Unit values, drops blank ones and collects the rest into a hash set,
 * giving one set per source; the sets are never merged. The sets are then copied to lists inside a
 * UnitsInfoDto wrapped in the response.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.ServerPolicies;
using Calretec.ExpertEstimation.Dtos.Units;
using Calretec.ExpertEstimation.Dtos.Units.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;
using Calretec.ExpertEstimation.Interfaces;
using static Calretec.ExpertEstimation.Interfaces.IBaseResource;

namespace Calretec.ExpertEstimation.Domain.Services.Query;

public class UnitsQueryDomainService : DomainService, IUnitsQueryDomainService
{
    /// <summary>
    /// Every repository here is used only through GetForRead, so this service never changes the
    /// aggregates it loads.
    /// </summary>
    private readonly ICarbonProfileRepository _carbonProfileRepository;
    private readonly ICodeSetRepository _codesRepository;
    private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
    private readonly IMatricesRepository _matricesRepository;
    private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
    private readonly IResourceScheduleRepository _resourceScheduleRepository;
    private readonly IServerPoliciesConfigurationDomainService _serverPoliciesConfigurationDomainService;
    private readonly ITakeOffSetRepository _takeOffSetRepository;

    public UnitsQueryDomainService(IResourceScheduleRepository resourceScheduleRepository,
        IDirectCostScheduleRepository directCostScheduleRepository,
        IOverheadCostScheduleRepository overheadCostScheduleRepository, ICodeSetRepository codesRepository,
        IMatricesRepository matricesRepository, ITakeOffSetRepository takeOffSetRepository,
        IServerPoliciesConfigurationDomainService serverPoliciesConfigurationDomainService,
        ICarbonProfileRepository carbonProfileRepository)
    {
        _resourceScheduleRepository = resourceScheduleRepository;
        _directCostScheduleRepository = directCostScheduleRepository;
        _overheadCostScheduleRepository = overheadCostScheduleRepository;
        _codesRepository = codesRepository;
        _matricesRepository = matricesRepository;
        _takeOffSetRepository = takeOffSetRepository;
        _serverPoliciesConfigurationDomainService = serverPoliciesConfigurationDomainService;
        _carbonProfileRepository = carbonProfileRepository;
    }

    public GetUnitsResponse GetUnits(Guid projectId)
    {
        // Loaded once because both resource unit sets come from this same schedule; the other
        // sources are fetched inside their own helpers.
        ResourceSchedule resSchedule = _resourceScheduleRepository.GetForRead(projectId);

        var resourceUnits = GetResourceUnits(resSchedule);
        var resourceUnitsPerUnitUnits = GetResourceUnitsPerUnit(resSchedule);
        var carbonProfileUnits = GetCarbonProfileUnits(projectId);

        ISet<string> directCostScheduleUnits = GetDirectCostScheduleUnits(projectId);

        ISet<string> overheadCostScheduleUnits = GetOverheadCostScheduleUnits(projectId);

        ISet<string> matricesUnits = GetMatricesUnits(projectId);

        ISet<CodeSetUnitsDto> codeSetCodeUnits = GetCodeSetsUnits(projectId);

        ISet<string> takeUnits = GetTakeOffUnit(projectId);


        // Read after all project data and independent of projectId, since these are server-wide
        // settings.
        ServerPoliciesConfigurationDto policies = _serverPoliciesConfigurationDomainService.GetServerPolicyConfiguration();

        // Each set becomes a list in hash set enumeration order, which is not guaranteed, so
        // callers should not rely on unit order. PolicyUnits copies UnitsConfiguration flag by
        // flag, so a new flag added there stays out of the response until it is copied here too.
        UnitsInfoDto unitsInfo = new UnitsInfoDto
        {
            ResourceUnits = resourceUnits.ToList(),
            ResourceUnitsPerUnitUnits = resourceUnitsPerUnitUnits.ToList(),
            CarbonProfileUnits = carbonProfileUnits.ToList(),
            DirectCostScheduleUnits = directCostScheduleUnits.ToList(),
            OverheadCostScheduleUnits = overheadCostScheduleUnits.ToList(),
            MatricesUnits = matricesUnits.ToList(),
            CodeSetCodeUnits = codeSetCodeUnits.ToList(),
            TakeOffUnits = takeUnits.ToList(),
            PolicyUnits = new ServerPoliciesUnitsConfigurationDto
            {
                Units = policies.UnitsConfiguration.Units,
                EnforceDirectScheduleServerUnitPolicies = policies.UnitsConfiguration.EnforceDirectScheduleServerUnitPolicies,
                EnforceOverheadScheduleServerUnitPolicies = policies.UnitsConfiguration.EnforceOverheadScheduleServerUnitPolicies,
                EnforceBaseResourceServerUnitPolicies = policies.UnitsConfiguration.EnforceBaseResourceServerUnitPolicies,
                EnforceGroupResourceServerUnitPolicies = policies.UnitsConfiguration.EnforceGroupResourceServerUnitPolicies,
                EnforceMatricesServerUnitPolicies = policies.UnitsConfiguration.EnforceMatricesServerUnitPolicies,
                EnforceCodesServerUnitPolicies = policies.UnitsConfiguration.EnforceCodesServerUnitPolicies,
                EnforceTakeOffServerUnitPolicies = policies.UnitsConfiguration.EnforceTakeOffServerUnitPolicies
            }
        };
        return new GetUnitsResponse { UnitsInfo = unitsInfo };
    }

    private ISet<string> GetCarbonProfileUnits(Guid projectId)
    {
        CarbonProfiles carbonProfiles = _carbonProfileRepository.GetForRead(projectId);

        // The default string comparer is case-sensitive, so "m" and "M" are both kept; the same
        // holds for every set built in this class.
        HashSet<string> carbonFactorUnits = new HashSet<string>();

        foreach (ICarbonFactor factor in carbonProfiles.FactorsById.Values)
        {
            // IsNullOrWhiteSpace drops a unit made only of spaces here, while the other helpers
            // use IsNullOrEmpty and keep such a unit.
            if (!string.IsNullOrWhiteSpace(factor.Unit))
            {
                carbonFactorUnits.Add(factor.Unit);
            }
        }
        return carbonFactorUnits;
    }

    private static ISet<string> GetResourceUnits(ResourceSchedule resSchedule)
    {
        // Covers every item in the schedule whatever its resource type, unlike
        // GetResourceUnitsPerUnit.
        return resSchedule.ItemsById.Values.Select(res => res.Unit).Where(u => !string.IsNullOrEmpty(u)).ToHashSet();
    }

    private static ISet<string> GetResourceUnitsPerUnit(ResourceSchedule resSchedule)
    {
        // Only resources of type IBaseResource contribute; their UnitsPerUnit entries are
        // flattened, so a unit used by several resources appears once.
        return resSchedule.GetResourcesOfType<IBaseResource>().SelectMany(res => res.UnitsPerUnit)
            .Select(rupu => rupu.Unit).Where(u => !string.IsNullOrEmpty(u)).ToHashSet();
    }

    private ISet<string> GetDirectCostScheduleUnits(Guid projectId)
    {
        ISet<string> directCostScheduleUnits = _directCostScheduleRepository.GetForRead(projectId).ItemsById.Values
            .Select(i => i.Unit)
            .Where(u => !string.IsNullOrEmpty(u))
            .ToHashSet();
        return directCostScheduleUnits;
    }

    private ISet<string> GetOverheadCostScheduleUnits(Guid projectId)
    {
        ISet<string> overheadCostScheduleUnits = _overheadCostScheduleRepository.GetForRead(projectId).ItemsById.Values
            .Select(i => i.Unit)
            .Where(u => !string.IsNullOrEmpty(u))
            .ToHashSet();
        return overheadCostScheduleUnits;
    }

    private ISet<string> GetMatricesUnits(Guid projectId)
    {
        ISet<string> matricesUnits = _matricesRepository.GetForRead(projectId).ItemsById.Values
            .Select(m => m.Unit)
            .Where(u => !string.IsNullOrEmpty(u))
            .ToHashSet();
        return matricesUnits;
    }

    private ISet<CodeSetUnitsDto> GetCodeSetsUnits(Guid projectId)
    {
        // Yields one CodeSetUnitsDto per code set, even when the set has no units, in which case
        // CodeUnits is an empty list; the outer ToHashSet removes duplicates by CodeSetUnitsDto
        // equality.
        return _codesRepository.GetForRead(projectId).Items
            .Select(
                cs =>
                {
                    // Repeated units within one code set collapse here before becoming that set's
                    // list.
                    ISet<string> something = cs.Items.Select(c => c.Unit).Where(u => !string.IsNullOrEmpty(u)).ToHashSet();

                    return new CodeSetUnitsDto { Id = cs.Id, CodeUnits = something.ToList() };
                })
            .ToHashSet();
    }


    private ISet<string> GetTakeOffUnit(Guid projectId)
    {
        // Units come from the lines of each item's take-off, flattened across all items, so a unit
        // shared by many lines is listed once.
        return _takeOffSetRepository.GetForRead(projectId)
            .Items
            .SelectMany(item => item.TakeOff.Lines.Select(line => line.Unit).Where(unit => !string.IsNullOrEmpty(unit)))
            .ToHashSet();
    }
}
