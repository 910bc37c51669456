namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The screen of the scope started or stopped editing.
    /// </summary>
    public class IsEditingChangedClientMessage : ScopedClientMessageBase
    {
        public IsEditingChangedClientMessage(Guid scopeId, bool isEditing) : base(scopeId)
        {
            IsEditing = isEditing;
        }

        public bool IsEditing { get; }
    }
}
