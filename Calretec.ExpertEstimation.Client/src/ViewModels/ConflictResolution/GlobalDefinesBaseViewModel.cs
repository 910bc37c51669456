using System.Collections.Generic;
using System.Globalization;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
    /// <summary>
    /// Global defines tab: one row per pasted define whose name the project already uses for
    /// another value, keyed by the define's name.
    /// </summary>
    public abstract class GlobalDefinesBaseViewModel<TDecisions> : ResolutionTabCommonBaseViewModel<string, Resolution<GlobalResolutionDecision>, TDecisions>
        where TDecisions : ConflictResolutionDecisions
    {
        private readonly IClientEventBroker _eventBroker;

        protected GlobalDefinesBaseViewModel(IClientEventBroker eventBroker)
        {
            _eventBroker = eventBroker;
        }

        public IEnumerable<Resolution<GlobalResolutionDecision>> Items => Resolutions.Values;

        protected override string GetHeaderText()
        {
            return ResolutionSection.GlobalDefines.ToDescription();
        }

        /// <summary>
        /// The clashes of the paste itself, of its templates and of the clashing resources not
        /// ignored.
        /// </summary>
        protected override void UpdateResolutions()
        {
            AddRows(Decision.ConflictedGlobals);
            foreach (var template in Decision.ConflictedTemplateGlobals.Values)
            {
                AddRows(template);
            }

            foreach (var resource in Decision.DependencyTree.Values)
            {
                if ((resource.Resolution ?? Decision.DefaultResourceDecision) == ResourceResolutionDecision.IgnorePasted)
                {
                    continue;
                }

                AddRows(resource.Globals);
                foreach (var template in resource.TemplateGlobals.Values)
                {
                    AddRows(template);
                }
            }
        }

        /// <summary>
        /// Rows are keyed by define name: a define met again reuses the first row and gains
        /// another writer.
        /// </summary>
        protected Resolution<GlobalResolutionDecision> GetResolutionFor(GlobalDefineResolutionDto dto, GlobalResolutionDecision? decision)
        {
            var name = dto.Reference.Name;
            if (!Resolutions.TryGetValue(name, out var resolution))
            {
                resolution = new Resolution<GlobalResolutionDecision>(decision, _eventBroker, new[]
                {
                    new Difference
                    {
                        Parameter = "Value",
                        Existing = dto.ExistingGlobalDefineValue.ToString(CultureInfo.InvariantCulture),
                        New = dto.Reference.Value.ToString(CultureInfo.InvariantCulture)
                    }
                });
                Resolutions[name] = resolution;
            }

            return resolution;
        }

        private void AddRows(Dictionary<GlobalDefineResolutionDto, GlobalResolutionDecision?> globals)
        {
            foreach (var global in globals)
            {
                var key = global.Key;
                GetResolutionFor(key, global.Value).ApplyChanges.Add(x => globals[key] = x);
            }
        }
    }
}
