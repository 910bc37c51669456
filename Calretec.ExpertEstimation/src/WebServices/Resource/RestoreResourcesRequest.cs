/*
 * Requests a restore identified only by an undoable operation id; if the id is never set it is
 * Guid.Empty.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Runtime.Serialization;


namespace Calretec.ExpertEstimation.WebServices.Resource
{
    [DataContract]
    [ProtoContract]
    public class RestoreResourcesRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid UndoableOperationId { get; set; }
    }
}
