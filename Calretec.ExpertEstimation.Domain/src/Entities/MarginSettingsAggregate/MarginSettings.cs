/*
 * Holds a project's margin configuration as a one-to-one aggregate keyed by project Id, wrapping a
 * single ProjectMarginSettings object. The project-Id constructor seeds it with one margin per
 * entry in MarginConstants.AllMargins, each calculated on total cost at 0 percent. The JSON
 * constructor and SetMarginSettings instead take a whole settings object as given.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate
{
    [ProtoContract(Surrogate = typeof(MarginSettingsSurrogate))]
    public class MarginSettings : OneToOneAggregateOfAProject, IGetPersisted
    {
        /// <summary>
        /// Leaves ProjectMarginSettings null until a constructor argument or SetMarginSettings
        /// supplies it.
        /// </summary>
        public MarginSettings()
        {}
        
        public MarginSettings(Guid projectId) : base(projectId)
        {
            // init with default values
            var all = MarginConstants.AllMargins
                .Select(item => ProjectMargin.CreateMarginFromMarginConstant(item, MarginCalculationType.OnTotalCost, 0m))
                .ToArray<IProjectMargin>();
            
            ProjectMarginSettings = new ProjectMarginSettings
            {
                Margins = all
            };
        }

        [JsonConstructor]
        public MarginSettings(Guid projectId, ProjectMarginSettings projectMarginSettings): base(projectId)
        {
            this.ProjectMarginSettings = projectMarginSettings;
        }

        public ProjectMarginSettings ProjectMarginSettings { get; private set; }

        /// <summary>
        /// Replaces the reference outright, so earlier margins, adjustments and resource-type
        /// settings are dropped rather than merged.
        /// </summary>
        public void SetMarginSettings(ProjectMarginSettings projectMarginSettings)
        {
            this.ProjectMarginSettings = projectMarginSettings;
        }
    }
}
