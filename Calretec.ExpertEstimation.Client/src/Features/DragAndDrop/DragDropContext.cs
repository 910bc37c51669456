using System.Windows;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    /// <summary>
    /// Drag-drop state over a grid whose rows are <typeparamref name="T"/>; Target is the row under
    /// the mouse (null over an empty grid or below the last row).
    /// </summary>
    public class DragDropContext<T> : DragDropContextBase, IDragDropContextForModel<T> where T : ValidatedModelBase
    {
        public DragDropContext(IDataObject data, DragDropKeyStates keyStates) : base(data, keyStates)
        {
        }

        public T Target { get; set; }
    }
}
