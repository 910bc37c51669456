/*
 * Holds the margin inputs for a project: the margins, provisional-sums, tax and fixed-margin
 * values, post-margin and pre-margin adjustment lines, risk and opportunity entries, and
 * per-resource-type margin settings. Both constructors start from the same defaults: empty arrays
 * and one ResourceTypeMarginSettings for each type in CommonConstants.NonGroupResourceTypes. The
 * JSON constructor then overlays the supplied values. The resource-type dictionary is exposed only
 * as read-only, and no member here changes it after construction.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate
{
    [ProtoContract(Surrogate = typeof(ProjectMarginSettingsSurrogate))]
    public class ProjectMarginSettings : IProjectMarginSettings, IGetPersisted
    {
        private readonly Dictionary<ResourceType, IResourceTypeMarginSettings> _resourceTypeMargins;
        
        public ProjectMarginSettings()
        {
            this.Margins = new IProjectMargin[]{};
            this.PostMarginAdjustments = new IPostMarginAdjustment[]{};
            this.RiskAndOpportunities = new IRiskAndOpportunity[]{};
            this.PremarginAdjustments = new IPremarginAdjustment[]{};
            
            this._resourceTypeMargins = new Dictionary<ResourceType, IResourceTypeMarginSettings>();

            foreach (var type in CommonConstants.NonGroupResourceTypes)
            {
                this._resourceTypeMargins.Add(type, new ResourceTypeMarginSettings());
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so every non-group resource type has a
        /// default entry. The supplied dictionary then overwrites matching keys and can add others,
        /// while a null dictionary leaves the defaults untouched. Array arguments are assigned as
        /// given, so a null array replaces its empty default.
        /// </summary>
        [JsonConstructor]
        public ProjectMarginSettings(IProjectMargin[] margins,
            decimal provisionalSumsMarginPercentage,
            decimal taxPercentage,
            decimal fixedMargin,
            IPostMarginAdjustment[] postMarginAdjustments,
            IRiskAndOpportunity[] riskAndOpportunities,
            IPremarginAdjustment[] premarginAdjustments,
            Dictionary<ResourceType, IResourceTypeMarginSettings> resourceTypeMargins) : this()
        {
            this.Margins = margins;
            this.ProvisionalSumsMarginPercentage = provisionalSumsMarginPercentage;
            this.TaxPercentage = taxPercentage;
            this.FixedMargin = fixedMargin;
            this.PostMarginAdjustments = postMarginAdjustments;
            this.RiskAndOpportunities = riskAndOpportunities;
            this.PremarginAdjustments = premarginAdjustments;

            if (resourceTypeMargins == null) return;
            foreach (var type in resourceTypeMargins.Keys)
            {
                this._resourceTypeMargins[type] = resourceTypeMargins[type];
            }
        }

        public IProjectMargin[] Margins { get; set; }
        
        public decimal ProvisionalSumsMarginPercentage { get; set; }
        
        public decimal TaxPercentage { get; set; }
        
        public decimal FixedMargin { get; set; }
        
        public IPostMarginAdjustment[] PostMarginAdjustments { get; set; }
        
        public IRiskAndOpportunity[] RiskAndOpportunities { get; set; }
        
        public IPremarginAdjustment[] PremarginAdjustments { get; set; }
        
        public IReadOnlyDictionary<ResourceType, IResourceTypeMarginSettings> ResourceTypeMargins => this._resourceTypeMargins;

        /// <summary>
        /// Filters Margins by Enabled and keeps their order. Where throws if Margins has been set
        /// to null.
        /// </summary>
        public IProjectMargin[] GetEnabledMargins()
        {
            return this.Margins.Where(item => item.Enabled).ToArray();
        }
    }
}
