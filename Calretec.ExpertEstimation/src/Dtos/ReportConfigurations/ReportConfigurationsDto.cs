/*
 * Wraps a list of report configurations as one serializable payload under tag 1; the list starts
 * empty, so a new instance never holds null.
 */
using ProtoBuf;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Calretec.ExpertEstimation.Dtos.ReportConfigurations
{
    [ProtoContract, DataContract]
    public class ReportConfigurationsDto
    {
        [ProtoMember(1), DataMember]
        public System.Collections.Generic.List<WebServices.ReportConfiguration.ReportConfigurationDto> Configurations { get; set; } = new System.Collections.Generic.List<WebServices.ReportConfiguration.ReportConfigurationDto>();
    }
}
