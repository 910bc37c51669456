using System;

using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Represents a request to restore code allocations.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class RestoreCodeAllocations : IRequest
    {
        /// <summary>
        /// Gets or sets the undoable operation id that contains the allocations being restored.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid UndoableOperationId { get; set; }
    }
}
