using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.ViewModels
{
    /// <summary>
    /// The item shown by the screen of the scope was locked or unlocked.
    /// </summary>
    public class IsLockedChangedClientMessage : ScopedClientMessageBase
    {
        public IsLockedChangedClientMessage(Guid scopeId, bool isLocked) : base(scopeId)
        {
            IsLocked = isLocked;
        }

        public bool IsLocked { get; }
    }
}
