/*
 * Requests the undo of an overhead-cost data relay operation, identified only by its undoable
 * operation id.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    [ProtoContract]
    [DataContract]
    public class RevertOverheadCostDataRelayOperationRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid UndoableOperationId { get; set; }
    }
}
