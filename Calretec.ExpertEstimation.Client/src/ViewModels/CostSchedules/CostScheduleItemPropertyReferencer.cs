/*
 * Looks up cost schedule item models, their line numbers and resource details by id. The generic
 * base answers resource questions through the resource provider, returning null when the id is
 * null or the provider returns no model. The direct and overhead subclasses each answer model and
 * line-number lookups from their own schedule provider.
 */
using System;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules;

public abstract class CostScheduleItemPropertyReferencer<T> : ICostScheduleItemPropertyReferencer<T> where T : CostScheduleItemDataModel
{
    private readonly IResourceProvider _resourceProvider;

    protected CostScheduleItemPropertyReferencer(IResourceProvider resourceProvider) => _resourceProvider = resourceProvider;

    public abstract ICostScheduleItemDataModel GetModelById(Guid id);

    public abstract int? GetLineNumberForId(Guid id);

    /// <summary>
    /// The null-conditional chain yields null instead of throwing both for a missing id and for an
    /// id the provider does not resolve; the unit, rate and type lookups below follow the same
    /// pattern.
    /// </summary>
    public string GetResourceDescriptionForResourceId(Guid? id) => id.HasValue ? _resourceProvider.GetModelById(id.Value)?.Description : null;

    public string GetResourceUnitForResourceId(Guid? id) => id.HasValue ? _resourceProvider.GetModelById(id.Value)?.Unit : null;

    public decimal? GetResourceCalculatedRateForResourceId(Guid? id) => id.HasValue ? _resourceProvider.GetModelById(id.Value)?.CalculatedRate : null;

    public ResourceType? GetResourceTypeForResourceId(Guid? id) => id.HasValue ? _resourceProvider.GetModelById(id.Value)?.ResourceType : null;
}

/// <summary>
/// Model lookups go to the direct cost schedule provider.
/// </summary>
public class DirectCostScheduleItemPropertyReferencer : CostScheduleItemPropertyReferencer<DirectCostScheduleItemDataModel>
{
    public IDirectCostScheduleProvider Provider { get; }

    public DirectCostScheduleItemPropertyReferencer(IDirectCostScheduleProvider provider, IResourceProvider resourceProvider)
        : base(resourceProvider) => Provider = provider;

    public override ICostScheduleItemDataModel GetModelById(Guid id) => Provider.GetModelForId(id);

    /// <summary>
    /// Returns null when the provider has no model for the id.
    /// </summary>
    public override int? GetLineNumberForId(Guid id) => Provider.GetModelForId(id)?.LineNumber;
}

/// <summary>
/// Model lookups go to the overhead cost schedule provider.
/// </summary>
public class OverheadCostScheduleItemPropertyReferencer : CostScheduleItemPropertyReferencer<OverheadCostScheduleItemDataModel>
{
    public IOverheadCostScheduleProvider Provider { get; }

    public OverheadCostScheduleItemPropertyReferencer(IOverheadCostScheduleProvider provider, IResourceProvider resourceProvider)
        : base(resourceProvider) => Provider = provider;

    public override ICostScheduleItemDataModel GetModelById(Guid id) => Provider.GetModelForId(id);

    /// <summary>
    /// Returns null when the provider has no model for the id.
    /// </summary>
    public override int? GetLineNumberForId(Guid id) => Provider.GetModelForId(id)?.LineNumber;
}
