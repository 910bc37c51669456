namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// A paste result that says whether it holds anything to paste.
    /// </summary>
    public interface IHaveConflictStatus
    {
        bool HasConflicts { get; }
    }
}
