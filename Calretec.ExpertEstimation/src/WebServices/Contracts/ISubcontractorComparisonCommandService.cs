/*
 * WCF command contract, named SubcontractorComparisonCommandService, that edits subcontractor
 * comparisons at three levels: the comparisons themselves, their items, and the subcontractors in
 * them. It also updates cost estimates and managed defines for subcontractors and subcontractor
 * items, selects a subcontractor and confirms a comparison. Each operation takes one request and
 * returns one response, serialized by protobuf-net through ProtoBehavior.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    /// <summary>
    /// WCF uses each method name as its operation name and action by default, so renaming a method
    /// here changes what clients must call unless OperationContract is given an explicit Name.
    /// </summary>
    [ProtoContract]
    [ServiceContract(Name = "SubcontractorComparisonCommandService")]
    public interface ISubcontractorComparisonCommandService
    {
        /// <summary>
        /// Comparisons have add, remove and reinsert operations, each with its own request type,
        /// and items and subcontractors below follow the same add, remove and reinsert pattern.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        AddComparisonResponse AddComparison(AddComparisonRequest request);

        [OperationContract]
        [ProtoBehavior]
        AddComparisonWithItemsResponse AddComparisonWithItems(AddComparisonWithItemsRequest request);

        [OperationContract]
        [ProtoBehavior]
        RemoveComparisonsResponse RemoveComparisons(RemoveComparisonsRequest request);

        [OperationContract]
        [ProtoBehavior]
        ReInsertComparisonsResponse ReinsertComparisons(ReInsertComparisonsRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateComparisonNamesResponse UpdateComparisonNames(UpdateComparisonNamesRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateComparisonDescriptionsResponse UpdateComparisonDescriptions(UpdateComparisonDescriptionsRequest request);

        [OperationContract]
        [ProtoBehavior]
        AddComparisonItemsResponse AddComparisonItems(AddComparisonItemsRequest request);

        [OperationContract]
        [ProtoBehavior]
        RemoveComparisonItemsResponse RemoveComparisonItems(RemoveComparisonItemsRequest request);

        [OperationContract]
        [ProtoBehavior]
        ReinsertComparisonItemsResponse ReinsertComparisonItems(ReinsertComparisonItemsRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateComparisonItemsResponse UpdateComparisonItems(UpdateComparisonItemsRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateSubcontractorComparisonFieldsResponse UpdateSubcontractorComparisonFields(UpdateSubcontractorComparisonFieldsRequest request);

        [OperationContract]
        [ProtoBehavior]
        AddSubcontractorResponse AddSubcontractor(AddSubcontractorRequest request);

        /// <summary>
        /// Subcontractors can also be created by CloneSubcontractor, which has request and response
        /// types of its own, separate from AddSubcontractor.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        CloneSubcontractorResponse CloneSubcontractor(CloneSubcontractorRequest request);

        [OperationContract]
        [ProtoBehavior]
        RemoveSubcontractorsResponse RemoveSubcontractors(RemoveSubcontractorsRequest request);

        [OperationContract]
        [ProtoBehavior]
        ReinsertSubcontractors ReinsertSubcontractors(ReinsertSubcontractorsRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateSubcontractorFieldsResponse UpdateSubcontractorFields(UpdateSubcontractorFieldsRequest request);

        /// <summary>
        /// Subcontractors and subcontractor items each get two cost estimate operations: one
        /// updates the estimate and one updates its managed defines.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        UpdateSubcontractorCostEstimateResponse UpdateSubcontractorCostEstimate(UpdateSubcontractorCostEstimateRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateSubcontractorCostEstimateManagedDefinesResponse UpdateSubcontractorCostEstimateManagedDefines(UpdateSubcontractorCostEstimateManagedDefinesRequest request);

        /// <summary>
        /// Selecting a subcontractor and confirming a comparison are separate operations, and the
        /// contract itself imposes no order between them.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        SelectSubcontractorResponse SelectSubcontractor(SelectSubcontractorRequest request);

        [OperationContract]
        [ProtoBehavior]
        ConfirmComparisonResponse ConfirmComparison(ConfirmComparisonRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateSubcontractorItemResponse UpdateSubcontractorItems(UpdateSubcontractorItemsRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateSubcontractorItemCostEstimateResponse UpdateSubcontractorItemCostEstimate(UpdateSubcontractorItemCostEstimateRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateSubcontractorItemCostEstimateManagedDefinesResponse UpdateSubcontractorItemCostEstimateManagedDefines(UpdateSubcontractorItemCostEstimateManagedDefinesRequest request);
    }
}
