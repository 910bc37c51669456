/*
 * Announces a take-off set added to a project. The set, with its attributes, is assigned to
 * TakeOffSet after construction.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.TakeOffs
{
    [ProtoContract]
    [DataContract]
    public sealed class TakeOffSetAddedMessage : ProjectScopedMessage
    {
        public TakeOffSetAddedMessage() : base(Guid.Empty)
        {
            ;
        }

        public TakeOffSetAddedMessage(Guid projectId) : base(projectId)
        {
        }

        /// <summary>
        /// Stays null until assigned; the constructor only forwards the project id.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public TakeOffSetWithAttributesDto TakeOffSet { get; set; }
    }
}
