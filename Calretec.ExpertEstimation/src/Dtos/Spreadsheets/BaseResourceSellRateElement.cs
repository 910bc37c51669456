using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.Spreadsheets
{
    /// <summary>
    /// An object that represents a Resource the Sell Rate of which was evaluated while substituting a specific SpreadsheetComponent
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class BaseResourceSellRateElement
    {
        /// <summary>
        /// Same shape as the base rate element but for the sell rate, so one resource can appear in
        /// both lists.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid ResourceId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public bool Success { get; set; }
    }
}
