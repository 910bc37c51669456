/*
 * Read-only summary of a spread allocation for one allocation type: its allocated percentage and
 * totals, overall and split into labour, material, plant, subcontract and other. Property change
 * notification lets views bind to it.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations
{
    public interface IAllocationItemSummaryViewModel : INotifyPropertyChanged
    {
        SpreadAllocationType AllocationType { get; }
        decimal? AllocatedPercentage { get; }
        decimal? AllocatedTotal { get; }
        decimal? AllocatedLabourTotal { get; }
        decimal? AllocatedMaterialTotal { get; }
        decimal? AllocatedPlantTotal { get; }
        decimal? AllocatedSubcontractTotal { get; }
        decimal? AllocatedOtherTotal { get; }
    }
}
