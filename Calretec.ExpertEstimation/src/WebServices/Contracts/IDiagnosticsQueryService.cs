/*
 * Declares the Diagnostics WCF contract, which returns the service version and its log files
 * through protobuf-net encoded messages. The interface is also marked with the
 * StreamedResponseData attribute from Calretec.ExpertEstimation.Attributes.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Dtos.Diagnostics.Query;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "Diagnostics")]
    [StreamedResponseData]
    public interface IDiagnosticsQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetVersionResponse GetVersion(GetVersionRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetLogFilesResponse GetLogFiles(GetLogFilesRequest request);
    }
}
