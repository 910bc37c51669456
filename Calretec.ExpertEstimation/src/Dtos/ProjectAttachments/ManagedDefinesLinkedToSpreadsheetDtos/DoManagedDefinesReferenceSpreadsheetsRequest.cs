using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments.ManagedDefinesLinkedToSpreadsheetDtos
{
    /// <summary>
    /// Asks whether any managed define of the current project takes its value from one of these
    /// spreadsheets.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class DoManagedDefinesReferenceSpreadsheetsRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> SpreadsheetIds { get; set; } = new List<Guid>();
    }
}
