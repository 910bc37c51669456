/*
 * Carries the ViewModel of a deactivated tab and whether it is closing. The constructor sets only
 * those two; all three properties have public setters.
 */
using System;

using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;


namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture
{
    public class TabDeactivatedClientMessage : ClientMessageBase
    {




        public ViewModel ViewModel { get; set; }
        public Boolean Close { get; set; }

        /// <summary>
        /// The constructor never sets this property, so it stays false unless a sender assigns it
        /// after construction.
        /// </summary>
        public Boolean PropertiesPaneOpening { get; set; }

        public TabDeactivatedClientMessage(ViewModel viewModel, Boolean close)
        {
            ViewModel = viewModel;
            Close = close;
        }


    }
}
