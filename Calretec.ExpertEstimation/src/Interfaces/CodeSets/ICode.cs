using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces.CodeSets
{
    /// <summary>
    /// A user-defined code that is used to code ProEst entities like Cost Schedule Items and Cost Estimate Lines.
    /// The maximum level of nesting is three.
    /// A Code without a parent is called top-level.
    /// Only top-level Codes can have allocations. 
    /// </summary>
    public interface ICode : ICodeBase, IGetPersisted
    {
        /// <summary>
        /// A code can not have allocations if it is part of a cash flow code set used in a project.
        /// Cash flow codes should have no allocations. 
        /// </summary>
        bool IsMisallocationCode { get; }

        /// <summary>
        /// Returns true if the Code has any allocation.
        /// Currently only top-level Codes can have allocations. 
        /// </summary>
        bool HasAnyAllocations { get; }
        /// <summary>
        /// Direct allocations to schedule items. Only top-level codes should hold them.
        /// </summary>
        IEnumerable<ICodeDirectScheduleItemAllocation> DirectScheduleItemAllocations { get; }

        /// <summary>
        /// The key is the schedule item id, the values the percentages allocated.
        /// </summary>
        IDictionary<Guid, decimal> OverheadCostScheduleItems { get; }

        /// <summary>
        /// The ids of the base resources linked to this code.
        /// One resource can be linked to multiple codes.
        /// </summary>
        IEnumerable<Guid> ResourceIds { get; }
        IEnumerable<ICodeDirectScheduleCostEstimateLineAllocation> DirectCostScheduleCostEstimateLines { get; }
        /// <summary>
        /// Key is the overhead schedule item id. The value lists the estimate line ids allocated
        /// under it.
        /// </summary>
        IDictionary<Guid, List<Guid>> OverheadCostScheduleCostEstimateLines { get; }

        /// <summary>
        /// Key is the Group Resource ID.
        /// Values is a list of the Cost Estimate Lines allocated with this resource.
        /// </summary>
        IDictionary<Guid, List<Guid>> GroupResourceCostEstimateLines { get; }

        IEnumerable<ICodeMatrixTemplateAllocation> MatrixTemplateAllocations { get; }
        IEnumerable<ICodeMatrixTemplateCostEstimateLineAllocation> MatrixTemplateCostEstimateLines { get; }

        /// <summary>
        /// Returns whether anything was removed.
        /// </summary>
        bool ClearAllocations();

        void AddResourceId(Guid resourceId);
        void RemoveResourceId(Guid resourceId);

        /// <summary>
        /// Returns false when the allocation was not added.
        /// </summary>
        bool AddDirectScheduleItemAllocation(ICodeDirectScheduleItemAllocation allocation);
        void RemoveDirectScheduleItemAllocation(Guid allocationId);

        /// <summary>
        /// The percentage is stored against the item id, which can be used only once as a
        /// dictionary key. Returns false when the item was not added.
        /// </summary>
        bool AddOverheadCostScheduleItem(Guid itemId, decimal allocatedPercentage);
        void RemoveOverheadScheduleItem(Guid itemId);
        void UpdateOverheadScheduleItem(Guid itemId, decimal allocatedPercentage);
        void AddGroupResourceCostEstimateLine(Guid resourceId, Guid estimateLineId);
        void RemoveGroupResourceCostEstimateLine(Guid resourceId, Guid estimateLineId);
        /// <summary>
        /// The id pair of schedule line and estimate line identifies an allocation when it is
        /// removed.
        /// </summary>
        void AddDirectCostScheduleEstimateLine(ICodeDirectScheduleCostEstimateLineAllocation allocation);
        void RemoveDirectCostScheduleEstimateLine(Guid scheduleLineId, Guid estimateLineId);
        void AddOverheadCostScheduleEstimateLine(Guid scheduleItemId, Guid estimateLine);
        void RemoveOverheadCostScheduleEstimateLine(Guid scheduleItemId, Guid estimateLine);

        /// <summary>
        /// Adds the template to this matrix's MatrixTemplateAllocations entry.
        /// </summary>
        void AddMatrixTemplateId(Guid matrixId, Guid matrixTemplateId);
        void RemoveMatrixTemplateId(Guid matrixId, Guid matrixTemplateId);
        void AddMatrixTemplateCostScheduleEstimateLine(ICodeMatrixTemplateCostEstimateLineAllocation allocation);
        void RemoveMatrixTemplateCostScheduleEstimateLine(Guid matrixId, Guid matrixTemplateId, Guid estimateLineId);

        void SetDescription(string description);
        void SetQuantity(decimal quantity);
        void SetUnit(string unit);
        /// <summary>
        /// Nesting is limited to three levels, so the new parent must keep the code within that
        /// depth.
        /// </summary>
        void SetParentId(Guid parentId);
        void SetName(string name);
        void SetLookupValue(string lookUpValue);

    }
}
