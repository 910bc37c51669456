/*
 * Request carrying only the Guid of one spreadsheet.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query
{
    [DataContract]
    [ProtoContract]
    public class GetSpreadsheetDefineListRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid SpreadsheetId { get; set; }
    }
}
