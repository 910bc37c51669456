/*
 * Tells listeners that the linked projects of one project need rehydrating; the private
 * parameterless constructor keeps code from creating one without a project id while serializers
 * can still use it.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.ProjectProperties
{
    [DataContract]
    [ProtoContract]
    public sealed class NewLinkedProjectsNeedToBeRehydratedMessage : ProjectScopedMessage
    {
        private NewLinkedProjectsNeedToBeRehydratedMessage() : base(Guid.Empty)
        {
        }

        public NewLinkedProjectsNeedToBeRehydratedMessage(Guid projectId) : base(projectId)
        {
        }
    }
}
