/*
 * Partial view class whose constructor is empty and runs no initialization.
 */
namespace Calretec.ExpertEstimation.Client.Views.File.Projects
{
    public partial class DeleteProjectsView
    {
        public DeleteProjectsView()
        {
        }
    }
}
