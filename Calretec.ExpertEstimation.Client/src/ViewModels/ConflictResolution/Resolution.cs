using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
    /// <summary>
    /// One row of a conflict resolution tab: the decision the user picks for a clash, with the
    /// differences shown beside it. The writers in ApplyChanges copy the decision back into the
    /// decisions object.
    /// </summary>
    public class Resolution<TDecision> : PropertyChangedBase
        where TDecision : struct, Enum
    {
        private TDecision? _decision;

        public Resolution(TDecision? decision, IClientEventBroker eventBroker, IEnumerable<Difference> differences = null)
        {
            _decision = decision;
            EventBroker = eventBroker;
            ApplyChanges = new List<Action<TDecision>>();
            Differences = differences?.ToList() ?? new List<Difference>();
        }

        protected IClientEventBroker EventBroker { get; }

        /// <summary>
        /// Null while the row follows the default decision.
        /// </summary>
        public TDecision? Decision
        {
            get => _decision;
            set
            {
                if (Equals(_decision, value))
                {
                    return;
                }

                _decision = value;
                NotifyOfPropertyChange(() => Decision);
                Apply();
            }
        }

        public List<Action<TDecision>> ApplyChanges { get; }

        public List<Difference> Differences { get; }

        /// <summary>
        /// Writes a chosen decision back through every writer; a row left on the default writes
        /// nothing.
        /// </summary>
        public void Apply()
        {
            if (!_decision.HasValue)
            {
                return;
            }

            foreach (var apply in ApplyChanges)
            {
                apply(_decision.Value);
            }
        }
    }
}
