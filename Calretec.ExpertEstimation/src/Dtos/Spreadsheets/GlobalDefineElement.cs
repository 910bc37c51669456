using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.Spreadsheets
{
    /// <summary>
    /// An object that represents a GlobalDefine that was evaluated while substituting a specific SpreadsheetComponent
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class GlobalDefineElement
    {
        /// <summary>
        /// Identifies the global define by name only; no id is carried.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public string GlobalDefineName { get; set; }

        /// <summary>
        /// Whether substitution on this define went through.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public bool Success { get; set; }
    }
}
