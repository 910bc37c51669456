using System;

using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Represents a request to update the parent id of the codes.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateParentIdsRequest : IRequest
    {
        /// <summary>
        /// Gets or sets a <see cref="UpdateCodeParentsIdRequestDto">request</see> to update the codes within a codeset.
        /// </summary> 
        [ProtoMember(1)]
        [DataMember]
        public UpdateCodeParentsIdRequestDto UpdateCodeParentIdRequest { get; set; }

        /// <summary>
        /// Gets or sets the id for the undoable operation (optional).
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public Guid? UndoableOperationId { get; set; }
    }
}
