/*
 * Announces one added report configuration by carrying its DTO. Unlike most messages here it
 * derives from Message, so it carries no project id.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.WebServices.Messages.ReportConfigurations
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class ReportConfigurationAddedMessage : Message
    {
        /// <summary>
        /// Leaves Dto null; serializers and callers that fill the public setter afterwards use
        /// this.
        /// </summary>
        public ReportConfigurationAddedMessage()
        { }

        public ReportConfigurationAddedMessage(ReportConfigurationDto dto)
        {
            Dto = dto;
        }

        /// <summary>
        /// The setter is public, so Dto can be replaced after construction.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1)]
        public ReportConfigurationDto Dto { get; set; }
    }
}
