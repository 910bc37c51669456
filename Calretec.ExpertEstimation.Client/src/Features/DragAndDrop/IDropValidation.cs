using Calretec.ExpertEstimation.Client.Features.DragAndDrop;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    /// <summary>
    /// Checks whether a drop may go ahead; FailReason on the context can hold why it may not.
    /// </summary>
    public interface IDropValidation
    {
        /// <summary>
        /// Validates the given context.
        /// </summary>
        /// <returns>True if the context is valid; otherwise false.</returns>
        bool Validate(IDragDropContext context);
    }
}
