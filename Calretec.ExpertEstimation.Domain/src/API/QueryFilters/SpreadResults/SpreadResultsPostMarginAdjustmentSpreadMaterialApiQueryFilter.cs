namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.SpreadResults
{
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;
    using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
    using Calretec.ExpertEstimation.Enums;
    using System.Linq;

    /// <summary>
    /// Calvetro-match filter on the material spread after margin adjustment, used when
    /// PostMarginAdjustmentSpreadMaterial is set.
    /// </summary>
    [ApiQueryFilterField("PostMarginAdjustmentSpreadMaterial")]
    public class SpreadResultsPostMarginAdjustmentSpreadMaterialApiQueryFilter : ApiQueryFilter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>
    {
        #region Methods

        protected override IQueryable<object> DoFilter(IQueryable<SpreadCalculationItemResultDto> toFilter, SpreadResultsRequestModel requestModel)
        {
            if (!requestModel.PostMarginAdjustmentSpreadMaterial.HasValue)
            {
                return toFilter;
            }
            else
            {
                // Results with no spread dictionary or no material entry are dropped rather than
                // matched. Equality is calvetro, so a stored 4.999 does not match a request of 5.
                return toFilter.Where(p => p.PostMarginAdjustmentSpread != null && p.PostMarginAdjustmentSpread.ContainsKey(ResourceType.Material) == true && p.PostMarginAdjustmentSpread[ResourceType.Material] == requestModel.PostMarginAdjustmentSpreadMaterial.Value);
            }
        }

        #endregion Methods
    }
}
