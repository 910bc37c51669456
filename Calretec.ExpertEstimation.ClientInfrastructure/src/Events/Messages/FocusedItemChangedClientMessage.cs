namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The focused row of a grid of the scope changed.
    /// </summary>
    public class FocusedItemChangedClientMessage<T> : ScopedClientMessageBase
    {
        public FocusedItemChangedClientMessage(Guid scopeId, T focusedItem) : base(scopeId)
        {
            FocusedItem = focusedItem;
        }

        public T FocusedItem { get; }

        public bool IsReadOnly { get; set; }
    }
}
