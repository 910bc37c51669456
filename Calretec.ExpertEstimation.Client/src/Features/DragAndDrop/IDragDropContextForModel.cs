/*
 * A drag/drop context that also carries a typed drop target, limited to ValidatedModelBase models.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    public interface IDragDropContextForModel<T> : IDragDropContext where T : ValidatedModelBase
    {
        T Target { get; set; }
    }
}
