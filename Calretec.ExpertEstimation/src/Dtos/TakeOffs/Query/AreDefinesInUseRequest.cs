/*
 * Asks, for each take-off set id, about the define names listed under it; the map comes in through
 * the constructor.
 */
using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffs.Query
{
    [ProtoContract, DataContract]
    public class AreDefinesInUseRequest : IRequest, IRequestResponse 
    {
        [ProtoMember(1), DataMember]
        public Dictionary<Guid, string[]> DefinesByTakeOffSetId { get; private set; } = new Dictionary<Guid, string[]>();

        /// <summary>
        /// Other classes cannot call this constructor, so they must supply a map, which is stored
        /// as given.
        /// </summary>
        private AreDefinesInUseRequest() { }

        public AreDefinesInUseRequest(Dictionary<Guid, string[]> definesByTakeOffSetId)
        { 
            DefinesByTakeOffSetId = definesByTakeOffSetId;
        }
    }
}
