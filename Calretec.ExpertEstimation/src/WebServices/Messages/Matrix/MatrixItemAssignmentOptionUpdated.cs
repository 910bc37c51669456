/*
 * Signals a change to matrix item assignment options for a project; it carries no data of its own
 * beyond the project id passed to the base class.
 */
using Calretec.ExpertEstimation.WebServices;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixItemAssignmentOptionUpdated : ProjectScopedMessage
    {
        public MatrixItemAssignmentOptionUpdated() : base(Guid.Empty)
        {
        }

        public MatrixItemAssignmentOptionUpdated(Guid projectId) : base(projectId)
        {
        }
    }
}
