/*
 * Declares a WCF contract named ReportConfigurationsCommandService that creates report
 * configurations and removes them. Each operation exchanges one request and one response, both
 * serialized by protobuf-net through ProtoBehavior.
 */
using System.ServiceModel;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;
using ProtoBuf;
using ProtoBuf.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts {
    [ServiceContract(Name = "ReportConfigurationsCommandService")]
    [ProtoContract]
    public interface IReportConfigurationCommandService {
        [OperationContract]
        [ProtoBehavior]
        RemoveReportConfigurationResponse RemoveReportConfigurations(RemoveReportConfigurationsRequest request);
        
        [OperationContract]
        [ProtoBehavior]
        CreateReportConfigurationResponse CreateReportConfiguration(CreateReportConfigurationRequest request);
    }
}
