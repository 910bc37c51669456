/*
 * Routes a property change on a set of item view models to an update strategy chosen by field. The
 * constructor keeps only the strategies whose metadata field type is TItemFieldsEnum. DoUpdate
 * looks up the first kept strategy whose Field flags include the requested field, then executes it
 * with the stored LockScope, the items, one copy of the new value per item, and any previous
 * values. If updates need a particular scope, SetUpdatesLockScope should be called before
 * DoUpdate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Infrastructure.PropertyUpdater;

public abstract class ItemPropertyUpdaterBase<TItemViewModel, TItemFieldsEnum>
    where TItemViewModel : ValidatedModelBase
    where TItemFieldsEnum : struct, IConvertible
{
    protected readonly IReadOnlyCollection<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>> UpdateStrategies;
    /// <summary>
    /// Shared by every DoUpdate call until SetUpdatesLockScope replaces it.
    /// </summary>
    protected Guid LockScope;

    protected ItemPropertyUpdaterBase(IEnumerable<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>> updateStrategies)
    {
        UpdateStrategies = updateStrategies.Where(strategy  => strategy.Metadata.FieldType == typeof(TItemFieldsEnum)).ToArray();
    }

    public void SetUpdatesLockScope(Guid lockScope)
    {
        LockScope = lockScope;
    }

    protected Meta<Lazy<IUpdateStrategy>, IUpdateMetadata> GetUpdateStrategy(TItemFieldsEnum field)
    {
        // HasFlag lets a strategy registered for a combination of flags match each field inside
        // that combination, and the first match in registration order wins.
        var strategy = UpdateStrategies.FirstOrDefault(strategy => strategy.Metadata.FieldType == field.GetType() && strategy.Metadata.Field.HasFlag(field));

        if (strategy is null)
        {
            throw new ExpertEstimationException($"An update behaviour could not be determined for updating {field}");
        }

        return strategy;
    }

    public virtual void DoUpdate(IReadOnlyCollection<TItemViewModel> items, TItemFieldsEnum field, object newValue, IReadOnlyCollection<object> previousValues = null)
    {
        // A null or empty collection returns before any strategy lookup, so an unmapped field does
        // not throw in that case.
        if (items.IsNullOrEmpty())
            return;

        // The inner Value creates the strategy on first use. New values are repeated once per
        // item, so three items give [v, v, v]. A null previousValues is passed on as null.
        GetUpdateStrategy(field).Value.Value.Execute(
            LockScope,
            items.Cast<object>().ToArray(),
            field,
            items.Select(i => newValue).ToArray(),
            previousValues?.ToArray()
        );
    }
}
