using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations
{
    /// <summary>
    /// Base of the properties panes that edit the code allocations of the rows selected in a code
    /// allocation screen, for one code set. Only the selected rows that may take allocations
    /// (ItemIsValid) are edited.
    /// </summary>
    public abstract class CodeAllocationPropertiesPaneViewModelBase<T> : PropertiesViewModelBase<T>
        where T : INotifyPropertyChanged, IIdentifiable
    {
        protected CodeAllocationPropertiesPaneViewModelBase(Guid lockScope, IClientEventBroker clientEventBroker, Guid codeSetId)
            : base(lockScope, clientEventBroker)
        {
            CodeSetId = codeSetId;
        }

        public Guid CodeSetId { get; }

        public override IList<Guid> Ids => Items.Select(i => i.Id).ToList();

        /// <summary>
        /// The selected rows that may take allocations.
        /// </summary>
        protected IReadOnlyCollection<T> ValidItems => Items.Where(ItemIsValid).ToArray();

        protected abstract bool ItemIsValid(T item);
    }
}
