/*
 * Tags a grouping strategy class with the customised grouping kind it handles, which can be read
 * back through Field.
 */
using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class GroupingStrategyAttribute : Attribute
    {
        private readonly CustomisedGroupingEnum _field;

        public GroupingStrategyAttribute(CustomisedGroupingEnum field)
        {
            _field = field;
        }

        public CustomisedGroupingEnum Field => _field;
    }
}
