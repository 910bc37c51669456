namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// A grid of the scope started or stopped editing a cell.
    /// </summary>
    public class GridIsEditingChangedClientMessage : ScopedClientMessageBase
    {
        public GridIsEditingChangedClientMessage(Guid scopeId, bool gridIsEditing) : base(scopeId)
        {
            GridIsEditing = gridIsEditing;
        }

        public bool GridIsEditing { get; }
    }
}
