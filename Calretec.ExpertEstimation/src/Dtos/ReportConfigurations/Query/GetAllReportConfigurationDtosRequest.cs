/*
 * An empty request with no fields, marked for both protobuf-net and DataContract serialization.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ReportConfigurations.Query
{
    [ProtoContract, DataContract]
    public class GetAllReportConfigurationDtosRequest : IRequest, IRequestResponse
    {
    }
}
