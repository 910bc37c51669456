/*
 * Supplies the list of unit names that a lookup editor binds to, scoped to one units section and
 * one lock scope. PopulateLookup asks GetUnitsForLookup for the names, refills InternalUnits and
 * raises a change for Items. Derived lookups widen GetUnitsForLookup or replace the fill
 * altogether. The lookup is rebuilt when the constructor runs and on each
 * LocalUnitsUpdatedClientMessage.
 */
using System;
using System.Collections.Generic;


using Calretec.ExpertEstimation.Client.Providers.Units;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;

using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Units;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Client.ViewModels.UnitsLookup
{
    public class UnitsLookupViewModel : PropertyChangedBaseEx, IHaveLockScope, IHandle<LocalUnitsUpdatedClientMessage>
    {
        protected readonly IUnitsProvider UnitsProvider;
        protected UnitsSection UnitsSection;

        private Guid _lockScope;

        public delegate UnitsLookupViewModel Factory(UnitsSection unitsSection, Guid lockScope);

        public Guid LockScope
        {
            get => _lockScope;
            private set
            {
                // Setting the same Guid again raises no change notification.
                if (Equals(_lockScope, value))
                {
                    return;
                }

                _lockScope = value;
                NotifyOfPropertyChange(nameof(LockScope));
            }
        }

        protected readonly BindableCollection<string> InternalUnits = new BindableCollection<string>();

        public UnitsLookupViewModel(IClientEventBroker clientEventBroker, IUnitsProvider unitsProvider, UnitsSection unitsSection, Guid lockScope)
        {
            ClientEventBroker = clientEventBroker;
            SetLockScope(lockScope);
            UnitsProvider = unitsProvider;
            UnitsSection = unitsSection;
            // Every dependency is assigned before this call because overrides run from here and
            // read ClientEventBroker, LockScope, UnitsProvider and UnitsSection. Derived
            // constructor bodies have not yet run at this point.
            PopulateLookup();
        }

        public virtual BindableCollection<string> Items => InternalUnits;

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        protected virtual void PopulateLookup()
        {
            var units = GetUnitsForLookup();

            // The readonly collection is refilled in place, so anything bound to it keeps the same
            // instance.
            InternalUnits.AddRangeWithClear(units);

            // Items is notified as well because derived classes may return a different collection
            // from it.
            NotifyOfPropertyChange(nameof(Items));
        }

        protected virtual IEnumerable<string> GetUnitsForLookup()
        {
            return UnitsProvider.GetUnitsAvailableInArea(UnitsSection);
        }

        public virtual void Handle(LocalUnitsUpdatedClientMessage message)
        {
            PopulateLookup();
        }

        protected IClientEventBroker ClientEventBroker { get; }
    }
}
