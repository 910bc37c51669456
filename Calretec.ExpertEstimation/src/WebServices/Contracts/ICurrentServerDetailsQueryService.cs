/*
 * Declares a WCF contract exposed under the short name Current, not the interface name. Its two
 * operations return the configuration portal base URL and the licence agreement, each as a
 * protobuf-net encoded response to its own request message.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.CurrentServerDetails.Query;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ServiceContract(Name = "Current")]
    [ProtoContract]
    public interface ICurrentServerDetailsQueryService
    {

        [OperationContract]
        [ProtoBehavior]
        GetConfigurationPortalBaseURLResponse GetConfigurationPortalBaseURL(GetConfigurationPortalBaseURLRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetLicenceAgreementResponse GetLicenceAgreement(GetLicenceAgreementRequest request);
    }
}
