using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.Spreadsheets
{
    /// <summary>
    /// Replaces named cells in several spreadsheets with one named cell of a new spreadsheet.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class SubstituteNamedCellsRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid NewSpreadsheetId { get; set; }

        /// <summary>
        /// Tag 3 is declared before tag 2; tags, not declaration order, fix the wire layout. Each
        /// key is a spreadsheet id with the cell names to replace in it.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public Dictionary<Guid, string[]> NamedCellsBySpreadsheetIdsToSubstitute { get; set; } = new Dictionary<Guid, string[]>();

        [ProtoMember(2)]
        [DataMember]
        public string NewNamedCell { get; set; }

        /// <summary>
        /// A collection of project locks that corresponds to the project being substituted. Of note, this will not include locks for unrelated estimates, like quoters, or subcontractors 
        /// </summary>
        /// <remarks>This is here to state that should there be a lock set on the project holding this spreadsheet, DO NOT save any adjustments made during substitution, as the user would later be unable to save.</remarks>
        [ProtoMember(4)]
        [DataMember]
        public List<Dtos.Locks.LockDto> ProjectLocks { get; set; } = new List<Locks.LockDto>();
    }
}
