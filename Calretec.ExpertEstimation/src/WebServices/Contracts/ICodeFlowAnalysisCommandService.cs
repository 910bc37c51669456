/*
 * Declares a single-operation WCF contract named CodeFlowAnalysis that answers a
 * GetCodeFlowRequest with code flow data, encoded by protobuf-net and tagged with the project's
 * StreamedResponseData attribute.
 */
using System.ServiceModel;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Dtos.Analysis.CodeFlow;
using ProtoBuf;
using ProtoBuf.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract,
     ServiceContract(Name = "CodeFlowAnalysis"),
     StreamedResponseData]
    public interface ICodeFlowAnalysisCommandService
    {
        #region CodeFlow

        [OperationContract, ProtoBehavior]
        GetCodeFlowResponse GetCodeFlow(GetCodeFlowRequest request);

        #endregion CodeFlow
    }
}
