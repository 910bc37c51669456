/*
 * Keeps three unit lists from the units provider and exposes whichever matches the current section
 * through Items: labor units, resource units and all units. PopulateLookup fills all three at
 * once, so a later change of section needs only a property-change notification, not a reload.
 * SetUnitSection is the public way to change the section after construction.
 */
using System;


using Calretec.ExpertEstimation.Client.Providers.Units;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Units;

namespace Calretec.ExpertEstimation.Client.ViewModels.UnitsLookup
{
    /// <summary>
    /// LookupEdit view model that obtains its items from the Units Provider. 
    /// </summary>
    public class ResourceUnitsLookupViewModel : UnitsLookupViewModel
    {
        public delegate ResourceUnitsLookupViewModel ResourceUnitFactory(UnitsSection unitsSection, Guid lockScope);
        
        /// <summary>
        /// These field initializers run before the base constructor, which calls the overridden
        /// PopulateLookup, so both lists already exist when it fills them.
        /// </summary>
        private readonly BindableCollection<string> _internalUnitsGroup = new BindableCollection<string>();
        private readonly BindableCollection<string> _internalUnitsBase = new BindableCollection<string>();

        public ResourceUnitsLookupViewModel(IClientEventBroker clientEventBroker, IUnitsProvider unitsProvider, UnitsSection unitsSection, Guid lockScope) 
            : base(clientEventBroker, unitsProvider, unitsSection, lockScope)
        {

        }

        /// <summary>
        /// Only changes which list Items returns. The lists are not refilled, so they show the
        /// provider's units as of the last PopulateLookup.
        /// </summary>
        public void SetUnitSection(UnitsSection unitsSection)
        {
            UnitsSection = unitsSection;

            NotifyOfPropertyChange(nameof(Items));
        }

        public override BindableCollection<string> Items
        {
            get => GetItemsCollection();
        }

        /// <summary>
        /// Calvetro matches only. Resource | Labor, or any other value, falls through to
        /// InternalUnits. For example, Labor selects the labor list and Resource | Labor selects
        /// all units.
        /// </summary>
        protected BindableCollection<string> GetItemsCollection()
        {
            if (UnitsSection == UnitsSection.Resource)
            {
                return _internalUnitsBase;
            }

            if (UnitsSection == UnitsSection.Labor)
            {
                return _internalUnitsGroup;
            }

            return InternalUnits;
        }

        /// <summary>
        /// Replaces the base fill entirely, so GetUnitsForLookup is not used here. All three lists
        /// are rebuilt on every call, whatever the current section, so switching sections later
        /// finds each list ready.
        /// </summary>
        protected override void PopulateLookup()
        {
            _internalUnitsGroup.AddRangeWithClear(UnitsProvider.GetUnitsAvailableInArea(UnitsSection.Labor));
            _internalUnitsBase.AddRangeWithClear(UnitsProvider.GetUnitsAvailableInArea(UnitsSection.Resource));
            InternalUnits.AddRangeWithClear(UnitsProvider.Units);
            NotifyOfPropertyChange(nameof(Items));
        }
    }
}
