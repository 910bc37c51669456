using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
    /// <summary>
    /// Exposes an interface that allows the definition of updating an item property shared amongst items of the same type, with respect for predefined rules as to what fields can be update for what item, and whether readonly and so forth.
    /// </summary>
    public interface IItemPropertyUpdater
    {
        /// <summary>
        /// Sets the lock scope used when applying updates so edits are made under that scope.
        /// </summary>
        void SetUpdatesLockScope(Guid lockScope);
    }

    /// <summary>
    /// Typed updater applying one field change across several items of the same view model type.
    /// </summary>
    public interface IItemPropertyUpdater<TItemViewModel, TItemFieldsEnum> : IItemPropertyUpdater where TItemViewModel : ValidatedModelBase where TItemFieldsEnum : struct, IConvertible
    {
        /// <summary>
        /// previousValues, when given, holds the old values for the items, for example to restore
        /// them.
        /// </summary>
        void DoUpdate(IReadOnlyCollection<TItemViewModel> items, TItemFieldsEnum field, object newValue,
            IReadOnlyCollection<object> previousValues = null);
    }
}
