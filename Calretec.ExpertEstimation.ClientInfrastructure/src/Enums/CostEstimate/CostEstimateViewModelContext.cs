/*
 * Names the kind of item a cost estimate view model serves: a matrix item, schedule item, group
 * resource, independent quote or subcontractor comparison. Each has a readable Description label.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.CostEstimate
{
    public enum CostEstimateViewModelContext
    {
        [Description("Matrix Item")]
        MatrixItem,
        [Description("Schedule Item")]
        ScheduleItem,
        [Description("Group Resource")]
        GroupResource,
        [Description("Independent Quote")]
        IndependentQuote,
        [Description("Subcontractor Comparison")]
        SubcontractorComparison
    }
}
