using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.Spreadsheets
{
    /// <summary>
    /// Asks for every listed spreadsheet to be replaced by the new one across resources, defines
    /// and templates.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class SubstituteSpreadsheetRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// The id is the substitution target; the name travels alongside it.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid NewSpreadsheetId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string NewSpreadsheetName { get; set; }

        /// <summary>
        /// A Guid, the SpreadsheetId, for all the spreadsheets that must be substituted
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public List<Guid> SpreadsheetsToSubstitute { get; set; } = new List<Guid>();

        /// <summary>
        /// A collection of project locks that corresponds to the project being substituted. Of note, this will not include locks for unrelated estimates, like quoters, or subcontractors 
        /// </summary>
        /// <remarks>This is here to state that should there be a lock set on the project holding this spreadsheet, DO NOT save any adjustments made during substitution, as the user would later be unable to save.</remarks>
        [ProtoMember(4)]
        [DataMember]
        public List<Dtos.Locks.LockDto> ProjectLocks { get; set; } = new List<Locks.LockDto>();
    }
}
