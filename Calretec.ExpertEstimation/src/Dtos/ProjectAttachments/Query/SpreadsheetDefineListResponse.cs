/*
 * Response pairing a spreadsheet id with its name/value defines, a ReuseExistingDefines flag, a
 * global defines version number and Success.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query
{
    [DataContract]
    [ProtoContract]
    public class SpreadsheetDefineListResponse : IResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid SpreadsheetId { get; set; }

        /// <summary>
        /// There is no OverwriteList here, so protobuf-net appends decoded items to the list the
        /// instance already holds. Starting from the empty initialiser, the result is the decoded
        /// items alone.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public List<SpreadsheetDefineDto> SpreadsheetDefines { get; set; } = new List<SpreadsheetDefineDto>();

        [DataMember]
        [ProtoMember(3)]
        public bool ReuseExistingDefines { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public int GlobalDefinesVersion { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public bool Success { get; set; }
    }
}
