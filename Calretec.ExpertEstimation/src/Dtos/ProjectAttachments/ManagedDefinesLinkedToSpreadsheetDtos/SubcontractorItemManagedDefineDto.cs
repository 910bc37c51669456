/*
 * Identifies a subcontractor comparison item's managed define bound to a named cell. It gives the
 * item id, the comparison's name, the subcontractor by id and name, and the spreadsheet id, cell
 * name and value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments.ManagedDefinesLinkedToSpreadsheetDtos
{
    /// <summary>
    /// A managed define of a subcontractor item's cost estimate that takes its value from a
    /// spreadsheet's named cell.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class SubcontractorItemManagedDefineDto
    {
        /// <summary>
        /// This id and the independent define DTO's comparison id share tag 1 but are different
        /// fields. Data serialized as one type should not be read as the other.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonItemId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string SubcontractorComparisonName { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public Guid SubcontractorId { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string SubcontractorName { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public string ManagedDefineName { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public string NamedCell { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public Guid SpreadsheetId { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public decimal ManagedDefineValue { get; set; }
    }
}
