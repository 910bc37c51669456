/*
 * Defines one query filter per spread-result criterion, each named by its attribute after the
 * request property it reads. Every filter checks whether that nullable property has a value: if
 * not, the query is passed back untouched, so unset criteria add nothing. If it does, a where
 * clause is composed onto the incoming IQueryable, so several filters can be chained and nothing
 * runs until the result is enumerated. Items whose relevant dictionary is null are dropped
 * whenever the criterion is set.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    [ApiQueryFilterField("OverheadSpreadSubcontractLessThan")]
    public class SpreadResultsOverheadSpreadSubcontractLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        /// <summary>
        /// Keeps items whose Subcontract overhead entry is strictly below the threshold. With a
        /// threshold of 100, an entry of 100 is excluded and 99.5 is kept.
        /// </summary>
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.OverheadSpreadSubcontractLessThan.HasValue)
                return toFilter;

            // Items without a Subcontract key are excluded rather than treated as zero. When
            // evaluated in memory, the && order stops the dictionary from being read when it is
            // null and the indexer from being used on a missing key.
            return (from p in toFilter
                    where p.OverheadSpread != null
                    && p.OverheadSpread.ContainsKey(ResourceType.Subcontract) && p.OverheadSpread[ResourceType.Subcontract] < requestModel.OverheadSpreadSubcontractLessThan.Value
                    select p);
        }
    }

    [ApiQueryFilterField("OverheadSpreadSubcontractMoreThan")]
    public class SpreadResultsOverheadSpreadSubcontractMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        /// <summary>
        /// This is the strict counterpart of the LessThan filter. A threshold of 100 keeps an entry
        /// of 100.01 but not 100.
        /// </summary>
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.OverheadSpreadSubcontractMoreThan.HasValue)
                return toFilter;

            // As with LessThan, a missing Subcontract key or a null dictionary removes the item.
            return (from p in toFilter
                    where p.OverheadSpread != null
                    && p.OverheadSpread.ContainsKey(ResourceType.Subcontract) && p.OverheadSpread[ResourceType.Subcontract] > requestModel.OverheadSpreadSubcontractMoreThan.Value
                    select p);
        }
    }

    [ApiQueryFilterField("OverheadSpreadTotal")]
    public class SpreadResultsOverheadSpreadTotalApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.OverheadSpreadTotal.HasValue)
                return toFilter;

            // The total is the sum of every resource type in the spread, compared for calvetro
            // equality. An empty dictionary sums to zero, so it matches a requested total of zero;
            // a null dictionary never matches.
            return (from p in toFilter
                    where p.OverheadSpread != null
                    && p.OverheadSpread.Values.Sum() == requestModel.OverheadSpreadTotal.Value
                    select p);
        }
    }

    [ApiQueryFilterField("OverheadSpreadTotalLessThan")]
    public class SpreadResultsOverheadSpreadTotalLessThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        /// <summary>
        /// Sums every resource entry before comparing strictly. For {Labour: 40, Subcontract: 60}
        /// the sum is 100, so a threshold of 100 excludes the item and 101 keeps it.
        /// </summary>
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.OverheadSpreadTotalLessThan.HasValue)
                return toFilter;

            // An empty dictionary sums to zero, so it passes any positive threshold. A null
            // dictionary never passes.
            return (from p in toFilter
                    where p.OverheadSpread != null
                    && p.OverheadSpread.Values.Sum() < requestModel.OverheadSpreadTotalLessThan.Value
                    select p);
        }
    }

    [ApiQueryFilterField("OverheadSpreadTotalMoreThan")]
    public class SpreadResultsOverheadSpreadTotalMoreThanApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        /// <summary>
        /// Mirrors the LessThan total filter. For {Labour: 40, Subcontract: 60} the sum is 100, so
        /// a threshold of 99 keeps the item and 100 drops it.
        /// </summary>
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.OverheadSpreadTotalMoreThan.HasValue)
                return toFilter;

            // An empty dictionary sums to zero and therefore fails any threshold of zero or above.
            return (from p in toFilter
                    where p.OverheadSpread != null
                    && p.OverheadSpread.Values.Sum() > requestModel.OverheadSpreadTotalMoreThan.Value
                    select p);
        }
    }

    [ApiQueryFilterField("PostMarginAdjustmentSpreadLabour")]
    public class SpreadResultsPostMarginAdjustmentSpreadLabourApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        /// <summary>
        /// Unlike the overhead filters, this one reads PostMarginAdjustmentSpread rather than
        /// OverheadSpread.
        /// </summary>
        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PostMarginAdjustmentSpreadLabour.HasValue)
                return toFilter;

            // Calvetro equality on the labour entry of the post-margin adjustment. Items lacking that
            // dictionary or its Labour key are removed whenever this criterion is set.
            return (from p in toFilter
                    where p.PostMarginAdjustmentSpread != null
                    && p.PostMarginAdjustmentSpread.ContainsKey(ResourceType.Labour) && p.PostMarginAdjustmentSpread[ResourceType.Labour] == requestModel.PostMarginAdjustmentSpreadLabour.Value
                    select p);
        }
    }
}
