using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Client.Providers.Units;
using Calretec.ExpertEstimation.Client.ViewModels.CarbonFactors;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Units;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Client.ViewModels.UnitsLookup
{
    public sealed class CarbonFactorsUnitsLookupViewModel : UnitsLookupViewModel
    {
        private readonly IObservableCollection<CarbonFactorViewModel> _carbonFactors;

        /// <summary>
        /// The base constructor calls PopulateLookup before _carbonFactors is set. The override
        /// skips that call, and the call below repeats it once the field is assigned. The broker
        /// passed to the base is null.
        /// </summary>
        public CarbonFactorsUnitsLookupViewModel(IUnitsProvider unitsProvider, IObservableCollection<CarbonFactorViewModel> carbonFactors, Guid lockScope) : base(null, unitsProvider, UnitsSection.Resource | UnitsSection.Labor, lockScope)
        {
            _carbonFactors = carbonFactors;

            PopulateLookup();
        }

        protected override void PopulateLookup()
        {
            // A null collection leaves the lookup empty, both during base construction and when
            // null is passed in.
            if (_carbonFactors == null)
            {
                return;
            }

            base.PopulateLookup();
        }

        protected override IEnumerable<string> GetUnitsForLookup()
        {
            // The set drops duplicates between provider units and units already used by factors.
            var modelUnits = base.GetUnitsForLookup().ToHashSet();

            //below code is only intended to be leveraged in page view so that previously used items can be selected
            if (UnitsProvider.IsPolicyEnforcedForSection(UnitsSection) || _carbonFactors == null)
            {
                return modelUnits;
            }

            // When policy is not enforced, units already on factors are added so existing values
            // stay selectable. Blank units are skipped.
            var viewCarbonFactorUnits = _carbonFactors.Where(item => item.Unit.IsNotNullOrWhiteSpace()).Select(item => item.Unit).ToArray();
            modelUnits.AddRange(viewCarbonFactorUnits);

            return modelUnits;
        }

        /// <summary>
        /// Any time the carbon factors change (add/remove), the unit ui needs refreshed <br/>
        /// bound to by carbon factor view - page view
        /// </summary>
        public void RefreshUnits()
        {
            PopulateLookup();
        }
    }
}
