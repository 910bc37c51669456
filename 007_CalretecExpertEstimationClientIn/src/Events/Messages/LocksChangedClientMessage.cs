namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The locks held for the scope changed.
    /// </summary>
    public class LocksChangedClientMessage : ScopedClientMessageBase
    {
        public LocksChangedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
