using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.Spreadsheets
{
    /// <summary>
    /// An object that represents a Resource the Base Rate of which was evaluated while substituting a specific SpreadsheetComponent
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class BaseResourceBaseRateElement
    {
        /// <summary>
        /// One resource whose base rate was evaluated; Success reports the outcome for that
        /// resource.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid ResourceId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public bool Success { get; set; }
    }
}
