using System;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources
{
    /// <summary>
    /// One row of the sync dialog: a resource rate (base or sell) whose linked named cell holds
    /// another value. Ticked rows are synced.
    /// </summary>
    public class SyncBaseResourceRateItemViewModel : ValidatedModelBase
    {
        public SyncBaseResourceRateItemViewModel(Guid id, string resourceName, ResourceSyncProperty syncProperty, string namedCell, decimal? currentValue, decimal? namedCellValue)
        {
            Id = id;
            ResourceName = resourceName;
            SyncProperty = syncProperty;
            NamedCell = namedCell;
            CurrentValue = currentValue;
            NamedCellValue = namedCellValue;
            IsSelected = true;
        }

        public Guid Id { get; }

        public string ResourceName { get; }

        public ResourceSyncProperty SyncProperty { get; }

        public string NamedCell { get; }

        public decimal? CurrentValue { get; }

        public decimal? NamedCellValue { get; }

        public bool IsSelected { get; set; }
    }
}
