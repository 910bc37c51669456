/*
 * Carries a snapshot of the current project's protection to subscribers: whether it is protected,
 * whether read-only access is allowed, and whether this client opened it read-only; ProjectId may
 * be null.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The password protection of the current project changed.
    /// </summary>
    public class CurrentProjectProtectionChangedClientMessage : ClientMessageBase
    {
        /// <summary>
        /// The flags are stored as given and never checked against each other.
        /// </summary>
        public CurrentProjectProtectionChangedClientMessage(Guid? projectId, bool isProtected, bool allowReadOnlyAccess, bool isOpenedReadOnly)
        {
            ProjectId = projectId;
            IsProtected = isProtected;
            AllowReadOnlyAccess = allowReadOnlyAccess;
            IsOpenedReadOnly = isOpenedReadOnly;
        }

        public Guid? ProjectId { get; }

        public bool IsProtected { get; }

        public bool AllowReadOnlyAccess { get; }

        public bool IsOpenedReadOnly { get; }
    }
}
