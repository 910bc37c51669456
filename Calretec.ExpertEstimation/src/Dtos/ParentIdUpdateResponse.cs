/*
 * Response with Guid pairs of previous parent ids, an optional undoable operation id, and the
 * message lists overridden from ResponseBase.
 */
using Calretec.ExpertEstimation.WebServices.Shared;

using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos
{
    [ProtoContract, DataContract]
    public class ParentIdUpdateResponse : ResponseBase
    {
        /// <summary>
        /// The constructor replaces the initializer's list with another empty list, so the mapping
        /// starts empty either way.
        /// </summary>
        public ParentIdUpdateResponse()
        {
            PreviousParentIdMapping = Array.Empty<KeyValuePair<Guid, Guid>>().ToList();
        }

        [ProtoMember(200),
         DataMember]
        public List<KeyValuePair<Guid, Guid>> PreviousParentIdMapping { get; set; } = new List<KeyValuePair<Guid, Guid>>();

        [ProtoMember(201),
         DataMember]
        public Guid? UndoableOperationId { get; set; }

        /// <summary>
        /// The message lists use protobuf fields 1000 and 1001, as in the other responses here,
        /// clear of fields 200 and 201.
        /// </summary>
        [ProtoMember(1000),
         DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001),
         DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
