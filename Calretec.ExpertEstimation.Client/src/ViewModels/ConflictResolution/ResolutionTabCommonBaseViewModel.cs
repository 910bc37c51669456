using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
    /// <summary>
    /// A tab of the conflict resolution popup that shows one row per clash, keyed by TKey. Load
    /// builds the rows from the decisions, Unload drops them; Refresh rebuilds them after a default
    /// decision changed.
    /// </summary>
    public abstract class ResolutionTabCommonBaseViewModel<TKey, TResolution, TDecisions> : Screen,
        IAmAConflictResolutionViewModel<TDecisions>, ICanRefresh, ICanClear
        where TDecisions : ConflictResolutionDecisions
    {
        protected ResolutionTabCommonBaseViewModel()
        {
            Resolutions = new Dictionary<TKey, TResolution>();
        }

        public TDecisions Decision { get; private set; }

        public ResolutionScope ResolutionScope { get; private set; }

        protected Dictionary<TKey, TResolution> Resolutions { get; }

        public string HeaderText => GetHeaderText();

        public void Initalize(TDecisions decision)
        {
            Decision = decision;
        }

        public void SetResolutionScope(ResolutionScope scope)
        {
            ResolutionScope = scope;
        }

        public void Load()
        {
            Refresh();
        }

        public void Unload()
        {
            ClearResolutions();
        }

        public new void Refresh()
        {
            ClearResolutions();
            if (Decision != null)
            {
                UpdateResolutions();
            }

            NotifyOfPropertyChange(string.Empty);
        }

        public void Clear()
        {
            ClearResolutions();
        }

        protected abstract string GetHeaderText();

        /// <summary>
        /// Builds the rows from Decision and hooks each row's writers.
        /// </summary>
        protected abstract void UpdateResolutions();

        protected virtual void ClearResolutions()
        {
            Resolutions.Clear();
        }
    }
}
