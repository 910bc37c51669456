using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common.ConflictContexts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
    /// <summary>
    /// User-defined columns tab: one row per pasted column that is new to the project or differs
    /// from the project's column of that name, keyed by the column name.
    /// </summary>
    public abstract class UserDefinedColumnsViewModelBase<TDecisions> : ResolutionTabCommonBaseViewModel<string, Resolution<UserDefinedColumnResolutionDecision>, TDecisions>
        where TDecisions : ConflictResolutionDecisions
    {
        private readonly IClientEventBroker _eventBroker;

        protected UserDefinedColumnsViewModelBase(IClientEventBroker eventBroker)
        {
            _eventBroker = eventBroker;
        }

        public IEnumerable<Resolution<UserDefinedColumnResolutionDecision>> Items => Resolutions.Values;

        /// <summary>
        /// The columns of the scope this tab shows.
        /// </summary>
        protected abstract UserDefinedColumnConflictContext GetContext();

        protected override void UpdateResolutions()
        {
            var columns = GetContext().ConflictedColumns;
            foreach (var column in columns)
            {
                var key = column.Key;
                if (!Resolutions.TryGetValue(key.Name, out var resolution))
                {
                    resolution = new Resolution<UserDefinedColumnResolutionDecision>(column.Value, _eventBroker,
                        DifferenceGenerator.Get(key.ExistingDifferences, key.NewDifferences));
                    Resolutions[key.Name] = resolution;
                }

                resolution.ApplyChanges.Add(x => columns[key] = x);
            }
        }
    }

    /// <summary>
    /// The resource columns tab, for any decisions that carry the pasted resource columns.
    /// </summary>
    public abstract class ResourceUserDefinedColumnsViewModelBase<TDecisions> : UserDefinedColumnsViewModelBase<TDecisions>
        where TDecisions : ConflictResolutionDecisions
    {
        protected ResourceUserDefinedColumnsViewModelBase(IClientEventBroker eventBroker) : base(eventBroker)
        {
        }

        protected override string GetHeaderText()
        {
            return ResolutionSection.ResourceUserDefinedColumns.ToDescription();
        }

        /// <summary>
        /// Only resource decisions and those derived from them carry the resource columns.
        /// </summary>
        protected override UserDefinedColumnConflictContext GetContext()
        {
            if (Decision is not ResourceConflictResolutionDecisions decisions)
            {
                throw new ExpertEstimationException("Unknown conflict resolver");
            }

            return decisions.ResourceUserDefinedColumnConflictContext;
        }
    }
}
