namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The screen of the scope has finished (or restarted) loading.
    /// </summary>
    public class IsReadyChangedClientMessage : ScopedClientMessageBase
    {
        public IsReadyChangedClientMessage(Guid scopeId, bool isReady) : base(scopeId)
        {
            IsReady = isReady;
        }

        public bool IsReady { get; }
    }
}
