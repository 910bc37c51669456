namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The locks held for the scope changed. Every screen hears it (not only those of the scope):
    /// a screen's rows and ribbon show the locks other screens and users hold.
    /// </summary>
    public class LocksChangedClientMessage : ClientMessageBase
    {
        public LocksChangedClientMessage(Guid scopeId)
        {
            ScopeId = scopeId;
        }

        public Guid ScopeId { get; }
    }
}
