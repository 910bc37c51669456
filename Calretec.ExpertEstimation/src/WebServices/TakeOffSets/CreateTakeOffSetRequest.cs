/*
 * Request message with the values for a new take-off set: three strings and a list of attribute
 * names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.TakeOffSets
{
    /// <summary>
    /// Adds a take-off set with the given name, reference, description and attribute names.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class CreateTakeOffSetRequest : IRequest
    {
        /// <summary>
        /// Name, Description and Reference have no default, so each stays null when the sender
        /// leaves it out.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public string Name { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Description { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string Reference { get; set; }

        /// <summary>
        /// Starts as an empty list, so a request without attribute names still holds a list rather
        /// than null.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public List<string> Attributes { get; set; } = new List<string>();
    }
}
