/*
 * Contract for an options page: header text, an optional description, and a validity check.
 */
#nullable enable

namespace Calretec.ExpertEstimation.Client.Interfaces
{
    public interface IAmAOptionsViewModel
    {
        string HeaderText { get; }
        string? Description { get; }
        bool IsValid();
    }
}
