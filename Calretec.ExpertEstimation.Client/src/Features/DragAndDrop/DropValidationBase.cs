using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    /// <summary>
    /// Typed base of the drop validations: a context for rows of another type fails as incorrect
    /// drop data.
    /// </summary>
    public abstract class DropValidationBase<T> : IDropValidation where T : ValidatedModelBase
    {
        public bool Validate(IDragDropContext context)
        {
            if (context is IDragDropContextForModel<T> modelContext)
            {
                return DoValidation(modelContext);
            }

            DragDropContextBase.SetIncorrectDropData(context);
            return false;
        }

        public abstract bool DoValidation(IDragDropContextForModel<T> context);
    }
}
