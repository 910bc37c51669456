/*
 * Signals a resource-folder rename within a project. It declares no members of its own, so it
 * conveys only its type and the project id passed to the base.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Codes
{
    [DataContract]
    [ProtoContract]
    public sealed class ResourceFolderRenameMessage : ProjectScopedMessage
    {
        public ResourceFolderRenameMessage() : base(Guid.Empty) { }

        public ResourceFolderRenameMessage(Guid projectId) : base(projectId) { }

    }
}
