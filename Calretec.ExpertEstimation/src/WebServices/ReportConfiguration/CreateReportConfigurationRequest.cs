/*
 * Request carrying the report configuration to create.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ReportConfiguration
{
    [ProtoContract]
    [DataContract]
    public class CreateReportConfigurationRequest : IRequest
    {
        /// <summary>
        /// This stays null unless assigned, since the property has no initializer.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public ReportConfigurationDto NewReportConfiguration { get; set; }
    }
}
