/*
 * Carries a project's updated margins as a MarginDto to the project's subscribers, with the
 * project id kept by the ProjectScopedMessage base.
 */
using System;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Dtos.Projects;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class MarginsUpdatedMessage : ProjectScopedMessage
    {
        #region Properties

        [DataMember]
        [ProtoMember(1)]
        public MarginDto MarginDto { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// MarginDto stays null with this constructor.
        /// </summary>
        public MarginsUpdatedMessage() : base(Guid.Empty) { }

        /// <summary>
        /// The dto is stored by reference.
        /// </summary>
        public MarginsUpdatedMessage(Guid projectId, MarginDto marginDto) : base(projectId)
        {
            MarginDto = marginDto;
        }

        #endregion
    }
}
