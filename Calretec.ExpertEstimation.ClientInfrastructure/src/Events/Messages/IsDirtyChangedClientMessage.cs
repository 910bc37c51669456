namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The screen of the scope has (or no longer has) unsaved changes.
    /// </summary>
    public class IsDirtyChangedClientMessage : ScopedClientMessageBase
    {
        public IsDirtyChangedClientMessage(Guid scopeId, bool isDirty) : base(scopeId)
        {
            IsDirty = isDirty;
        }

        public bool IsDirty { get; }
    }
}
