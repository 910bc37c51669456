namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Conflict extractors say whether they run when the paste comes from the same project.
    /// </summary>
    public interface IAmApplicableToSameProjectPastes
    {
        bool ApplicableToSameProjectPastes { get; }
    }
}
