/*
 * Announces a take-off set re-inserted into a project, carrying the set with its attributes. The
 * caller must assign the set after construction.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.TakeOffs
{
    [ProtoContract]
    [DataContract]
    public sealed class TakeOffSetReInsertedMessage : ProjectScopedMessage
    {
        public TakeOffSetReInsertedMessage() : base(Guid.Empty)
        {
            ;
        }

        public TakeOffSetReInsertedMessage(Guid projectId) : base(projectId)
        {
        }

        /// <summary>
        /// Stays null unless set.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public TakeOffSetWithAttributesDto TakeOffSet { get; set; }
    }
}
