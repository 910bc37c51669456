/*
 * Declares the WCF query contract named CodeSetQuery. It fetches all code sets, one code set, or
 * code set allocations for cost estimate lines, each as one protobuf-net request and response from
 * Dtos.CodeSets.Query.
 */
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.CodeSets.Query;
using ProtoBuf;
using ProtoBuf.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract,
     ServiceContract(Name = "CodeSetQuery")]
    public interface ICodeSetQueryService
    {
        #region GetCodeSets

        /// <summary>
        /// GetCodeSets takes GetAllCodeSetsRequest, whose name differs from the operation's.
        /// </summary>
        [OperationContract, ProtoBehavior]
        GetCodeSetsResponse GetCodeSets(GetAllCodeSetsRequest request);

        #endregion GetCodeSets

        #region GetCodeSet

        [OperationContract, ProtoBehavior]
        GetCodeSetResponse GetCodeSet(GetCodeSetRequest request);

        #endregion GetCodeSet

        #region GetCodeSetAllocationsForCostEstimateLines

        [OperationContract, ProtoBehavior]
        GetCodeSetAllocationsForCostEstimateLinesResponse GetCodeSetAllocationsForCostEstimateLines(GetCodeSetAllocationsForCostEstimateLinesRequest request);

        #endregion GetCodeSetAllocationsForCostEstimateLines
    }
}
