/*
 * Node kinds as Flags with one bit each, so values can be combined; DirectCostScheduleItem |
 * OverheadCostScheduleItem is 3. Resource is 0 and has no bit of its own.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;

[Flags]
public enum UsageTreeNodeType
{
    Resource = 0,
    DirectCostScheduleItem = 1,
    OverheadCostScheduleItem = 2,
    QuotationComparison = 4,
    SubcontractorComparison = 8,
    Matrix = 16,
    MatrixItem =32,
    MatrixItemCostEstimateTemplate = 64,
    GroupResource = 128,
    CostEstimate = 256,
    CostEstimateLine = 512
}
