using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Spreadsheets
{
    /// <summary>
    /// An object that represents a CalculationSheet that was evaluated while substituting a specific SpreadsheetComponent
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class ResourceCalculationSheetElement
    {
        /// <summary>
        /// Pairs a calculation sheet with its template; ManagedDefineName names the define
        /// evaluated on it.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid CalculationSheetId { get; set; }
        
        [ProtoMember(2)]
        [DataMember]
        public Guid TemplateId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string ManagedDefineName { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public bool Success { get; set; }
    }
}
