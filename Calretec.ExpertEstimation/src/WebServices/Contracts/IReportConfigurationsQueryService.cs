/*
 * Declares the WCF query contract ReportConfigurationsQueryService. Its single operation returns
 * report configuration DTOs, and protobuf-net serializes its request and response in place of the
 * default serializer.
 */
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.ReportConfigurations.Query;
using ProtoBuf;
using ProtoBuf.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts {

    [ServiceContract(Name = "ReportConfigurationsQueryService")]
    [ProtoContract]
    public interface IReportConfigurationsQueryService {
        [OperationContract]
        [ProtoBehavior]
        GetAllReportConfigurationDtosResponse GetAllReportConfigurationDtos(GetAllReportConfigurationDtosRequest request);
    }
}
