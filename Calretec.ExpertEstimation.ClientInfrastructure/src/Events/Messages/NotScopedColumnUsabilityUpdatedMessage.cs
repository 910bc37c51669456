using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// Whether a column (of every screen showing it) may be chosen and edited; the unscoped twin of
    /// ScopedColumnUsabilityUpdatedClientMessage.
    /// </summary>
    public abstract class NotScopedColumnUsabilityUpdatedMessage : ClientMessageBase
    {
        protected NotScopedColumnUsabilityUpdatedMessage(bool isColumnInColumnChooser, bool isColumnReadOnly)
        {
            IsColumnInColumnChooser = isColumnInColumnChooser;
            IsColumnReadOnly = isColumnReadOnly;
        }

        public bool IsColumnInColumnChooser { get; set; }

        public bool IsColumnReadOnly { get; set; }
    }
}
