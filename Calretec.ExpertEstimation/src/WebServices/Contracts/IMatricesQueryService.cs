/*
 * Declares the read contract MatricesQueryService. It returns all matrices with their items,
 * results for all matrices, cost estimate template usages, matrix data for the clipboard in a full
 * and a minimal form, take-off reference names and the resource names in use. All are
 * protobuf-serialized request/response calls.
 */
using System.ServiceModel;

using ProtoBuf;
using ProtoBuf.ServiceModel;

using Calretec.ExpertEstimation.Dtos.Matrices.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ServiceContract(Name = "MatricesQueryService")]
    [ProtoContract]
    public interface IMatricesQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetAllMatricesWithItemsResponse GetAllMatricesWithItems(GetAllMatricesWithItemsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetAllMatricesResultsResponse GetAllMatricesResults(GetAllMatricesResultsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetMatrixCostEstimateTemplateUsagesResponse GetMatrixCostEstimateTemplateUsages(GetMatrixCostEstimateTemplateUsagesRequest request);

        /// <summary>
        /// There are two clipboard reads: this one and GetMinimalisticMatricesForClipboard below,
        /// each with its own request and response types.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetMatricesForClipboardResponse GetMatricesForClipboard(GetMatricesForClipboardRequest request);
        [OperationContract]
        [ProtoBehavior]
        GetTakeOffReferenceNamesResponse GetTakeOffReferenceNames(GetTakeOffReferenceNamesRequest request);
        [OperationContract]
        [ProtoBehavior]
        GetMinimalisticMatricesForClipboardResponse GetMinimalisticMatricesForClipboard(GetMinimalisticMatricesForClipboardRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetResourceNamesUsedByResponse GetResourceNamesUsedBy(GetResourceNamesUsedByRequest request);
    }
}
