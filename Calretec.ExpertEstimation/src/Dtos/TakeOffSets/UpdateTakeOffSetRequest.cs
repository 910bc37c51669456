using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets
{
    /// <summary>
    /// TakeOffSetRequest class
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateTakeOffSetRequest
    {
        /// <summary>
        /// Fields selects which of Name, Description and Reference carry values. The three strings
        /// travel regardless, so Fields, not null-ness, marks what is updated. Requests are batched
        /// in UpdateTakeOffSetsRequest, whose array uses OverwriteList.
        /// </summary>
        public UpdateTakeOffSetRequest()
        {
          
        }
        /// <summary>
        /// Gets or setsTakeOffSets fields to update
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public TakeOffSetFields Fields { get; set; }


        /// <summary>
        ///  Id of the takeOffset to Update
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid Id { get; set; }


        /// <summary>
        ///  Name of the takeOffset to Update
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public string Name { get; set; }


        /// <summary>
        ///  Description of the takeOffset to Update
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public string Description { get; set; }


        /// <summary>
        ///  ReferenceName of the takeOffset to Update
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public string Reference{ get; set; }
    }
}
