/*
 * Tells a project's subscribers that protection changed on a linked project, identifying that
 * project only by the name in LinkedProjectName.
 */
using System;
using System.Runtime.Serialization;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class LinkedProjectProtectionUpdatedMessage : ProjectScopedMessage
    {
        #region Properties

        /// <summary>
        /// May be null, because neither constructor checks it and the parameterless one leaves it
        /// unset.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public string LinkedProjectName { get; set; }

        #endregion

        #region Constructors

        public LinkedProjectProtectionUpdatedMessage() : base(Guid.Empty) { }

        public LinkedProjectProtectionUpdatedMessage(Guid projectId, string linkedProjectName) : base(projectId)
        {
            LinkedProjectName = linkedProjectName;
        }

        #endregion
    }
}
