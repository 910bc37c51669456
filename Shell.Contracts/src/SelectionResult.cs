namespace Calretec.ExpertEstimation.Shell.Contracts
{
    using System;

    /// <summary>
    /// Answer of a shell selection; it travels by value to the client's application domain. The
    /// parameterless form means nothing was selected.
    /// </summary>
    [Serializable]
    public sealed class SelectionResult
    {
        public SelectionResult()
            : this(false)
        {
        }

        public SelectionResult(bool isSelected)
        {
            IsSelected = isSelected;
        }

        public bool IsSelected { get; }
    }
}
