/*
 * Folder edits: renaming needs a project id and returns a bool, while the four margin percentage
 * setters take nullable values and return nothing.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IUpdatableResourceFolder : IResourceFolder
    {
        bool SetName(System.Guid projectId, string name);
        void SetDirectMarginPercentage(decimal? marginPercentage);
        void SetOverheadMarginPercentage(decimal? marginPercentage);
        void SetDirectEscalationMarginPercentage(decimal? marginPercentage);
        void SetOverheadEscalationMarginPercentage(decimal? marginPercentage);
    }
}
