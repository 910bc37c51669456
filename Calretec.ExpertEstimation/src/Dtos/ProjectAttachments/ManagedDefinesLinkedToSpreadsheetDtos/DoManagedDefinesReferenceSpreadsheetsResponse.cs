/*
 * Carries a yes-or-no answer to a spreadsheet reference check. It also carries the error and info
 * messages that ResponseBase declares; this class overrides them to attach serialization tags.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments.ManagedDefinesLinkedToSpreadsheetDtos
{
    /// <summary>
    /// Whether any managed define takes its value from one of the spreadsheets.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class DoManagedDefinesReferenceSpreadsheetsResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1)]
        public bool Result { get; set; }

        /// <summary>
        /// Tags 1000 and 1001 sit well apart from the data tag. They match the message tags of the
        /// other response type here, and renumbering them changes the wire format.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
