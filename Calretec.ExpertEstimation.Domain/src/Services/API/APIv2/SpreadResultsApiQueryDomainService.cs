/*
 * Serves spread results through API v2, either for one project or for every stored project, after
 * applying the request model's query filters. Both public methods load the project's stored spread
 * results and turn its direct cost schedule item results into DTOs. They pass those DTOs through
 * the base class `Filter` and map each survivor into a `SpreadResultResponseModel`. Projects
 * flagged as password protected are answered with a 403 error response instead of data. In the
 * all-projects call, this is decided per project inside the aggregate rather than failing the
 * whole request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
using Calretec.ExpertEstimation.Domain.API;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.API.APIv2
{
    public class SpreadResultsApiQueryDomainService : ApiQueryDomainServiceBase, ISpreadResultsApiQueryDomainService
    {
        /// <summary>
        /// Converts a project's stored direct cost schedule item spread results into
        /// `SpreadCalculationItemResultDto` rows; used only by `GetFilteredSpreadResultItems`.
        /// </summary>
        private readonly IDirectCostScheduleItemSpreadResultsDtoDomainService _directCostScheduleItemSpreadResultsDtoDomainService;
        /// <summary>
        /// Source of the project-id-to-bool map that decides which projects are password protected.
        /// </summary>
        private readonly IProjectInformationQueryDomainService _projectInformationQueryDomainService;
        private readonly ISpreadResultsRepository _spreadResultsRepository;

        /// <summary>
        /// `queryFilters` are handed straight to the base class; this class adds no filters of its
        /// own.
        /// </summary>
        public SpreadResultsApiQueryDomainService(
            ISpreadResultsRepository spreadResultsRepository,
            IDirectCostScheduleItemSpreadResultsDtoDomainService directCostScheduleItemSpreadResultsDtoDomainService,
            IProjectInformationQueryDomainService projectInformationQueryDomainService,
            IEnumerable<Meta<IApiQueryFilter, ApiQueryFilterMetadata>> queryFilters)
            : base(queryFilters)
        {
            _spreadResultsRepository = spreadResultsRepository;
            _directCostScheduleItemSpreadResultsDtoDomainService = directCostScheduleItemSpreadResultsDtoDomainService;
            _projectInformationQueryDomainService = projectInformationQueryDomainService;
        }

        public SpreadResultsResponseModel GetSpreadResultsForProject(SpreadResultsRequestModel requestModel)
        {
            // `ProjectId` is nullable, so a request without it gets a 400 response carrying the
            // null id.
            if (requestModel.ProjectId == null)
                return CreateErrorResponse<SpreadResultsResponseModel>(
                    ApiQueryResources.ProjectIdNeededErrorTitle,
                    ApiQueryResources.ProjectIdNeededErrorDescription,
                    requestModel.ProjectId, HttpStatusCode.BadRequest);

            var projectId = requestModel.ProjectId.Value;

            // The map may omit projects. Only an entry that is present and true blocks access; a
            // missing entry counts as unprotected.
            var projectPasswordRequirements = _projectInformationQueryDomainService.GetProjectPasswordRequirements();
            if (projectPasswordRequirements.ContainsKey(projectId) && projectPasswordRequirements[projectId])
                return CreateErrorResponse<SpreadResultsResponseModel>(
                    ApiQueryResources.ApiPasswordProtectedErrorTitle,
                    ApiQueryResources.ApiPasswordProtectedErrorMessage,
                    projectId, HttpStatusCode.Forbidden);

            // The response's `ProjectId` is taken from the loaded aggregate's `Id`, not copied
            // from the request.
            var spreadResults = _spreadResultsRepository.GetForRead(projectId, true);
            var spreadResultItems = GetFilteredSpreadResultItems(
                projectId, spreadResults, requestModel);

            return new SpreadResultsResponseModel
            {
                StatusCode = HttpStatusCode.OK,
                ProjectId = spreadResults.Id,
                SpreadResultResponseModelList = spreadResultItems
                    .Select(BuildSpreadResultResponseModel)
                    .ToArray()
            };
        }

        /// <summary>
        /// Unlike the single-project call, there is no null check on `ProjectId` here. Every stored
        /// project is processed with the same request model, which only drives filtering.
        /// </summary>
        public SpreadResultsResponseAggregateModel GetSpreadResults(SpreadResultsRequestModel requestModel)
        {
            var allResults = _spreadResultsRepository.GetAll();
            var projectPasswords = _projectInformationQueryDomainService.GetProjectPasswordRequirements();

            // `ToDictionary` keys on each aggregate's `Id`, so two stored aggregates with the same
            // id would throw here.
            var resultsByProjectId = allResults
                .ToDictionary(i => i.Id,
                    v => GetFilteredSpreadResultItems(v.Id, v, requestModel));

            return new SpreadResultsResponseAggregateModel
            {
                SpreadResultsByProject = resultsByProjectId
                    .Select(kvp =>
                    {
                        // Same rule as the single-project call: only an entry present with value
                        // true yields a 403. In that case the project's filtered items are
                        // discarded rather than returned.
                        if (projectPasswords.ContainsKey(kvp.Key) && projectPasswords[kvp.Key])
                            return CreateErrorResponse<SpreadResultsResponseModel>(
                                ApiQueryResources.ApiPasswordProtectedErrorTitle,
                                ApiQueryResources.ApiPasswordProtectedErrorMessage,
                                kvp.Key, HttpStatusCode.Forbidden);

                        return new SpreadResultsResponseModel
                        {
                            ProjectId = kvp.Key,
                            SpreadResultResponseModelList = kvp.Value
                                .Select(BuildSpreadResultResponseModel)
                                .ToArray()
                        };
                    })
                    .ToArray()
            };
        }

        /// <summary>
        /// The `false` argument to `ToDtos` is passed as is. The filter step receives every DTO of
        /// the project and keeps those that the request model's filters allow.
        /// </summary>
        private IEnumerable<SpreadCalculationItemResultDto> GetFilteredSpreadResultItems(Guid projectId, Entities.SpreadResultsAggregate.SpreadResults spreadResults, SpreadResultsRequestModel requestModel)
        {
            var unfilteredProjectHourDtos = _directCostScheduleItemSpreadResultsDtoDomainService.ToDtos(
                projectId, spreadResults.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById, false);

            return Filter<SpreadCalculationItemResultDto, SpreadResultsRequestModel>(unfilteredProjectHourDtos, requestModel);
        }

        /// <summary>
        /// Enum members (`ItemState`, `Mode`, `NominationType`) are sent as their `ToString` names.
        /// The six spread pools start as fresh `SpreadPoolValues` and are filled afterwards, so a
        /// pool whose DTO dictionary is null keeps its default values.
        /// </summary>
        private SpreadResultResponseModel BuildSpreadResultResponseModel(SpreadCalculationItemResultDto dto)
        {
            var responseModel = new SpreadResultResponseModel
            {
                Id = dto.Id,
                Description = dto.Description,
                LineNumber = dto.LineNumber,
                ItemNumber = dto.ItemNumber,
                Quantity = dto.Quantity,
                Formula = dto.Formula,
                EstimatedTotal = dto.EstimatedTotal,
                EstimatedRate = dto.EstimatedRate,
                SellRate = dto.SellRate,
                SellTotal = dto.SellTotal,
                Unit = dto.Unit,
                EffectiveMarkup = dto.EffectiveMarkup,
                HiddenItemSpread = new SpreadPoolValues(),
                MarginSpread = new SpreadPoolValues(),
                OverheadSpread = new SpreadPoolValues(),
                PostMarginAdjustmentSpread = new SpreadPoolValues(),
                PreMarginAdjustmentSpread = new SpreadPoolValues(),
                RiskAndOpportunitySpread = new SpreadPoolValues(),
                IsHiddenScheduleItem = dto.IsHiddenScheduleItem,
                ItemState = dto.ItemState.ToString(),
                LockedSellRate = dto.LockedSellRate,
                Mode = dto.Mode.ToString(),
                NominationType = dto.NominationType.ToString(),
                NominationValue = dto.NominationValue,
                ReceivesHidden = dto.ReceivesHidden,
                ReceivesMargin = dto.ReceivesMargin,
                ReceivesOverhead = dto.ReceivesOverhead,
                ReceivesPostAdjustment = dto.ReceivesPostAdjustment,
                ReceivesPreAdjustment = dto.ReceivesPreAdjustment,
                ReceivesRiskAndOpportunities = dto.ReceivesRiskAndOpportunities,
                ZeroSellText = dto.ZeroSellText,
            };

            SetSpreadPoolResponseModelValues(
                responseModel.HiddenItemSpread, dto.HiddenItemSpread);
            SetSpreadPoolResponseModelValues(
                responseModel.MarginSpread, dto.MarginSpread);
            SetSpreadPoolResponseModelValues(
                responseModel.OverheadSpread, dto.OverheadSpread);
            SetSpreadPoolResponseModelValues(
                responseModel.PostMarginAdjustmentSpread, dto.PostMarginAdjustmentSpread);
            SetSpreadPoolResponseModelValues(
                responseModel.PreMarginAdjustmentSpread, dto.PreMarginAdjustmentSpread);
            SetSpreadPoolResponseModelValues(
                responseModel.RiskAndOpportunitySpread, dto.RiskAndOpportunitySpread);

            return responseModel;
        }

        /// <summary>
        /// Copies one pool's per-resource-type amounts into the flat response shape. A missing type
        /// reads as 0 through `GetValueOrDefault`. For example, Labour 10 and Plant 5 give Labour
        /// 10, Plant 5, the other three 0, and Total 15.
        /// </summary>
        private void SetSpreadPoolResponseModelValues(SpreadPoolValues spreadPoolValues, IDictionary<Enums.ResourceType, decimal> spreadPoolResourceTypeValues)
        {
            if (spreadPoolResourceTypeValues == null) return;
            spreadPoolValues.Labour = spreadPoolResourceTypeValues.GetValueOrDefault(Enums.ResourceType.Labour);
            spreadPoolValues.Material = spreadPoolResourceTypeValues.GetValueOrDefault(Enums.ResourceType.Material);
            spreadPoolValues.Plant = spreadPoolResourceTypeValues.GetValueOrDefault(Enums.ResourceType.Plant);
            spreadPoolValues.Subcontract = spreadPoolResourceTypeValues.GetValueOrDefault(Enums.ResourceType.Subcontract);
            spreadPoolValues.Other = spreadPoolResourceTypeValues.GetValueOrDefault(Enums.ResourceType.Other);
            // `Total` sums every value in the dictionary, so it would include any resource type
            // beyond the five copied above.
            spreadPoolValues.Total = spreadPoolResourceTypeValues.Values.Sum();
        }
    }
}
