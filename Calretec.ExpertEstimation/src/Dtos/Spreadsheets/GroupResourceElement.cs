using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.Spreadsheets
{
    /// <summary>
    /// An object that represents a BaseResource that was evaluated while substituting a specific SpreadsheetComponent
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class GroupResourceElement
    {
        /// <summary>
        /// Addressed by resource and estimate together, so the same resource can appear once per
        /// estimate with its own Success.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid ResourceId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid CostEstimateId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string ManagedDefineName { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public bool Success { get; set; }
    }
}
