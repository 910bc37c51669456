/*
 * Contract for a view model that owns a project lookup and a settable, possibly null, selected
 * project.
 */
#nullable enable

using Calretec.ExpertEstimation.Client.ViewModels.ProjectLookUp;

namespace Calretec.ExpertEstimation.Client.Interfaces
{
    public interface IHaveAProjectLookup
    {
        ProjectLookUpViewModel ProjectLookUp { get; }
        ProjectLookUpItemViewModel? SelectedProject { get; set; }
    }
}
