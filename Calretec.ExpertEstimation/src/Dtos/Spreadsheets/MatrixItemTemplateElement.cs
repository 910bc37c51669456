using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Spreadsheets
{
    /// <summary>
    /// An object that represents a MatrixItemTemplate that was evaluated while substituting a specific SpreadsheetComponent
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class MatrixItemTemplateElement
    {
        /// <summary>
        /// Pairs a matrix template with its matrix plus the managed define evaluated.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid MatrixTemplateId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid MatrixId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string ManagedDefineName { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public bool Success { get; set; }
    }
}
