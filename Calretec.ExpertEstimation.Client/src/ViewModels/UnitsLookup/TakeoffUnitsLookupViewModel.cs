/*
 * Builds the take-off units lookup from the units available in its section. When unit policy is
 * not enforced for take-offs, it also adds the units already used on take-off lines in the same
 * lock scope. Those line units are fetched by publishing a client request through the event
 * broker. The whole lookup is rebuilt whenever a take-off line's unit changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.TakeOffs;
using Calretec.ExpertEstimation.Client.Providers.Units;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff;

using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Units;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Client.ViewModels.UnitsLookup
{

    public class TakeoffUnitsLookupViewModel : UnitsLookupViewModel, IHandle<TakeOffLineUnitChangedClientMessage>
    {
        public delegate TakeoffUnitsLookupViewModel FactoryWithLockScope(UnitsSection unitsSection, Guid lockScope);
        public TakeoffUnitsLookupViewModel(IClientEventBroker clientEventBroker, IUnitsProvider unitsProvider, 
            UnitsSection unitsSection, Guid lockScope) : base(clientEventBroker, unitsProvider, unitsSection, lockScope)
        {

        }

        protected override IEnumerable<string> GetUnitsForLookup()
        {
            // A hash set, so a unit that the provider offers and a line also uses appears only
            // once.
            var modelUnits = base.GetUnitsForLookup().ToHashSet();

            // Policy is checked for the TakeOff section, whatever this instance's UnitsSection is.
            if (UnitsProvider.IsPolicyEnforcedForSection(UnitsSection.TakeOff))
            {
                return modelUnits;
            }

            var request = new TakeOffLinesClientRequest(LockScope);
            // Publishing does not throw when nothing handles the request; a false result leaves
            // only the provider's units.
            if (ClientEventBroker.PublishClientRequest(request, raiseExceptionWhenNotHandled:false))
            {
                // Lines with a null, empty or whitespace unit add nothing.
                var viewModelUnits = request.Items.Select(item => item.Unit).Where(unit => unit.IsNotNullOrWhiteSpace());
                modelUnits.AddRange(viewModelUnits);
            }

            return modelUnits;
        }

        public void Handle(TakeOffLineUnitChangedClientMessage message)
        {
            PopulateLookup();
        }
    }
}
