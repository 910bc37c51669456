/*
 * Identifies one resource calculation sheet's managed define bound to a named cell. It does so by
 * sheet id, template id and sheet name, along with the spreadsheet id, cell name and value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments.ManagedDefinesLinkedToSpreadsheetDtos
{
    /// <summary>
    /// A managed define of a resource calculation template's sheet that takes its value from a
    /// spreadsheet's named cell.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class ResourceCalculationSheetManagedDefineDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid CalculationSheetId { get; set; }

        /// <summary>
        /// Tag 2 carries the template id and tag 3 the sheet name. Swapping them would make peers
        /// using the current numbering misread the data.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid TemplateId { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string CalculationSheetName { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string ManagedDefineName { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public string NamedCell { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public Guid SpreadsheetId { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public decimal ManagedDefineValue { get; set; }
    }
}
