/*
 * Turns the rate sync data into dialog rows, one per rate that needs syncing. The view ticks rows,
 * Sync or Cancel closes the dialog, and the caller then reads the ticked rows through
 * GetResourcesToSync. Cleanup empties the rows once the caller has finished with them.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources
{
    /// <summary>
    /// Dialog listing the linked resource rates that differ from their named cells (one row per
    /// rate that needs syncing); Sync closes it with the ticked rows to sync.
    /// </summary>
    public class SyncBaseResourceRatesViewModel : PopupViewModel
    {
        public delegate SyncBaseResourceRatesViewModel Factory(ResourceSyncValues[] resourcesData);

        public SyncBaseResourceRatesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, ResourceSyncValues[] resourcesData)
            : base(clientEventBroker, securityProvider)
        {
            // A resource gives zero, one or two rows: one for the base rate and one for the sell
            // rate, each only when its own flag is set. A resource with both flags set appears
            // twice, with the same id and name but a different ResourceSyncProperty.
            foreach (var data in resourcesData)
            {
                var resource = data.Resource;
                if (data.BaseRateRequiresSync)
                {
                    ResourcesGrid.Add(new SyncBaseResourceRateItemViewModel(resource.Id, resource.Name, ResourceSyncProperty.BaseRate,
                        resource.BaseRateExcelCellIdentifier.ToDisplayString(), data.BaseRate, data.BaseRateSyncValue));
                }

                if (data.SellRateRequiresSync)
                {
                    ResourcesGrid.Add(new SyncBaseResourceRateItemViewModel(resource.Id, resource.Name, ResourceSyncProperty.SellRate,
                        resource.SellRateExcelCellIdentifier.ToDisplayString(), data.SellRate, data.SellRateSyncValue));
                }
            }

            SetDisplayName("Sync Values");
            IsReady = true;
        }

        /// <summary>
        /// The rows, named after the view's grid so the grid binds to them.
        /// </summary>
        public BindableCollection<SyncBaseResourceRateItemViewModel> ResourcesGrid { get; } = new BindableCollection<SyncBaseResourceRateItemViewModel>();

        /// <summary>
        /// Builds a new array of the rows ticked at the moment of the call, so ticking rows or
        /// calling Cleanup afterwards does not change it. It is empty when no row is ticked.
        /// </summary>
        public IReadOnlyCollection<SyncBaseResourceRateItemViewModel> GetResourcesToSync()
        {
            return ResourcesGrid.Where(i => i.IsSelected).ToArray();
        }

        /// <summary>
        /// Closing with true marks the dialog accepted. The rows are left in place, so
        /// GetResourcesToSync can still be read after it closes.
        /// </summary>
        public void Sync() => TryClose(true);

        public void Cancel() => TryClose(false);

        public void Cleanup()
        {
            ResourcesGrid.Clear();
        }
    }
}
