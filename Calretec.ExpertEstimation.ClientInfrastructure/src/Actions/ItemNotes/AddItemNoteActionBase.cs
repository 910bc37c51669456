/*
 * Base classes for direct actions that add item notes. The generic variant keeps the selected
 * schedule item ids and does nothing when there are none. Otherwise it delegates the work to the
 * derived TryRemoveLinks and warns when that response reports failure.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using Castle.Core.Internal;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Properties;
using Calretec.ExpertEstimation.Extensions;
using static Calretec.ExpertEstimation.ClientInfrastructure.Alerts.Alert;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions.ItemNotes
{
    public abstract class AddItemNoteActionBase : DirectActionBase
    {
        protected AddItemNoteActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) 
            : base(securityProvider, productEditionProvider)
        {
        }
    }

    public abstract class AddItemNoteActionGenericBase<T> : AddItemNoteActionBase
        where T : IResponse
    {
        /// <summary>
        /// Nothing here assigns this field, so a derived action must fill it. Null is treated as no
        /// selection both in OnExecute and in CanExecuteFailedReasons.
        /// </summary>
        protected List<System.Guid> SelectedScheduleItemIds;

        public abstract T TryRemoveLinks();

        protected AddItemNoteActionGenericBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) 
            : base(securityProvider, productEditionProvider)
        {
        }

        public override void OnExecute()
        {
            if (SelectedScheduleItemIds.IsNullOrEmpty())
            {
                return;
            }

            // Derived types decide what this call does. Its Success flag is the only result read
            // here.
            var removeLinksResponse = TryRemoveLinks();

            // A failed response does not throw. The action just finishes after a warning built
            // from a fixed title and message.
            if (!removeLinksResponse.Success)
            {
                OfWarning("Partial Remove", "Some or all or the selected Item Notes could not be linked to items.");
            }
        }

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                // Inherited reasons are yielded first and lazily. The selection check is appended
                // after them.
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }
                // When the list is null, the ?. gives null and ?? falls back to true, so the
                // no-items reason is reported.
                if (SelectedScheduleItemIds?.None() ?? true)
                {
                    yield return Resources.NoItemsSelectedToAddNoteTo;
                }
            }
        }
    }
}
