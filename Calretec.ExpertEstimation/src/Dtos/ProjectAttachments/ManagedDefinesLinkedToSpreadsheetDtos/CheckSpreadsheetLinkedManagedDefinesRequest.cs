/*
 * Request carrying only a list of spreadsheet ids. The list starts empty, so after protobuf-net
 * deserialisation it is non-null even when no ids were sent.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments.ManagedDefinesLinkedToSpreadsheetDtos
{
    [DataContract]
    [ProtoContract]
    public class CheckSpreadsheetLinkedManagedDefinesRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> SpreadsheetIds { get; set; } = new List<Guid>();
    }
}
