using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Client.Providers.Units;
using Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Units;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Client.ViewModels.UnitsLookup
{
    public sealed class CarbonProfilesUnitsLookupViewModel : UnitsLookupViewModel
    {
        private readonly IObservableCollection<CarbonProfileItemViewModel> _carbonProfiles;

        /// <summary>
        /// The base constructor calls PopulateLookup before _carbonProfiles is set. The override
        /// skips that call, and the call below repeats it after assignment. The broker passed to
        /// the base is null.
        /// </summary>
        public CarbonProfilesUnitsLookupViewModel(IUnitsProvider unitsProvider, IObservableCollection<CarbonProfileItemViewModel> carbonProfiles, Guid lockScope) 
            : base(null, unitsProvider, UnitsSection.Resource | UnitsSection.Labor, lockScope)
        {
            _carbonProfiles = carbonProfiles;

            PopulateLookup();
        }

        protected override void PopulateLookup()
        {
            // A null collection leaves the lookup empty, both during base construction and when
            // null is passed in.
            if (_carbonProfiles == null)
            {
                return;
            }

            base.PopulateLookup();
        }

        protected override IEnumerable<string> GetUnitsForLookup()
        {
            // The set drops duplicates between provider units and units already used by profiles.
            var modelUnits = base.GetUnitsForLookup().ToHashSet();

            //below code is only intended to be leveraged in page view so that previously used items can be selected
            if (UnitsProvider.IsPolicyEnforcedForSection(UnitsSection) || _carbonProfiles == null)
            {
                return modelUnits;
            }

            // When policy is not enforced, units already on profiles are added so existing values
            // stay selectable. Blank units are skipped.
            var viewCarbonFactorUnits = _carbonProfiles.Where(item => item.Unit.IsNotNullOrWhiteSpace()).Select(item => item.Unit).ToArray();
            modelUnits.AddRange(viewCarbonFactorUnits);

            return modelUnits;
        }

        /// <summary>
        /// Any time the carbon profiles change (add/remove), the unit ui needs refreshed <br/>
        /// bound to by carbon profiles view - page view
        /// </summary>
        public void RefreshUnits()
        {
            PopulateLookup();
        }
    }
}
