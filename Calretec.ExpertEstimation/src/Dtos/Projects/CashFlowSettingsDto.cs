/*
 * Holds a list of CalendarDto objects as a single DataContract and protobuf-net message.
 */
using Calretec.ExpertEstimation.Dtos.ProjectSummary;
using Calretec.ExpertEstimation.Dtos.Resources;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoIncludeAttribute = ProtoBuf.ProtoIncludeAttribute;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [DataContract]
    [ProtoContract]
    public class CashFlowSettingsDto
    {
        /// <summary>
        /// Lacks OverwriteList, so protobuf-net appends decoded calendars to the list the
        /// initializer already created.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<CalendarDto> Calendars { get; set; } = new List<CalendarDto>();
    }
}
