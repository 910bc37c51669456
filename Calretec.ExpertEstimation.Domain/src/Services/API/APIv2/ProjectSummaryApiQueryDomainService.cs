using System;
using System.Net;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.API;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Domain.Services.API.APIv2
{
    public class ProjectSummaryApiQueryDomainService : ApiQueryDomainServiceBase, IProjectSummaryApiQueryDomainService
    {
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;
        private readonly IProjectInformationQueryDomainService _projectInformationQueryDomainService;
        private readonly IMarginResultsRepository _marginResultsRepository;
        
        public ProjectSummaryApiQueryDomainService(IEstimatedCostsRepository estimatedCostsRepository,
            IProjectInformationQueryDomainService projectInformationQueryDomainService,
            IMarginResultsRepository marginResultsRepository, System.Collections.Generic.IEnumerable<Autofac.Features.Metadata.Meta<Domain.API.IApiQueryFilter, Domain.API.ApiQueryFilterMetadata>> queryFilters) : base(queryFilters)
        {
            _estimatedCostsRepository = estimatedCostsRepository;
            _projectInformationQueryDomainService = projectInformationQueryDomainService;
            _marginResultsRepository = marginResultsRepository;
        }

        public ProjectSummaryResponseModel GetProjectSummaryInformation(ProjectSummaryRequestModel requestModel)
        {
            if (requestModel.ProjectId.GetValueOrDefault() == Guid.Empty)
            {
                return CreateErrorResponse<ProjectSummaryResponseModel>(ApiQueryResources.ProjectIdNeededErrorTitle,
                    ApiQueryResources.ProjectIdNeededErrorDescription, requestModel.ProjectId, HttpStatusCode.BadRequest);
            }

            var projectId = requestModel.ProjectId.Value;
            var projectsPasswordRequirement = _projectInformationQueryDomainService.GetProjectPasswordRequirements();
            if (projectsPasswordRequirement.ContainsKey(projectId) && projectsPasswordRequirement[projectId])
            {
                return CreateErrorResponse<ProjectSummaryResponseModel>(ApiQueryResources.ApiPasswordProtectedErrorTitle,
                    ApiQueryResources.ApiPasswordProtectedErrorMessage, projectId, HttpStatusCode.Forbidden);
            }

            var estimatedCosts = _estimatedCostsRepository.GetForRead(projectId, true);
            var marginResults = _marginResultsRepository.GetForRead(projectId, true);
            
            var estimatedCostsProjectCosts = estimatedCosts.ProjectEstimatedCosts;
            var marginResultsProjectMarginResults = marginResults.ProjectMarginResults;
            var responseModel = new ProjectSummaryResponseModel
            {
                ProjectId = requestModel.ProjectId,
                StatusCode = HttpStatusCode.OK,
                ProjectSummaryInformation = new ProjectSummaryInformationModel()
                {
                    DirectTotal = new ProjectSummaryResourceTypeValues()
                    {
                        Total = estimatedCostsProjectCosts.DirectTotal,
                        Labour = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Labour].DirectTotal ?? decimal.Zero,
                        Material = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Material].DirectTotal ?? decimal.Zero,
                        Plant =  estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Plant].DirectTotal ?? decimal.Zero,
                        Subcontract = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Subcontract].DirectTotal ?? decimal.Zero,
                        Other = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Other].DirectTotal ?? decimal.Zero
                    },
                    DirectTotalIncludingEscalation = new ProjectSummaryResourceTypeValues()
                    {
                        Total = estimatedCostsProjectCosts.DirectTotalIncludingEscalation,
                        Labour = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Labour].DirectTotalIncludingEscalation ?? decimal.Zero,
                        Material = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Material].DirectTotalIncludingEscalation ?? decimal.Zero,
                        Plant = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Plant].DirectTotalIncludingEscalation ?? decimal.Zero,
                        Subcontract = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Subcontract].DirectTotalIncludingEscalation ?? decimal.Zero,
                        Other = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Other].DirectTotalIncludingEscalation ?? decimal.Zero
                    },
                    OverheadTotal = new ProjectSummaryResourceTypeValues()
                    {
                        Total = estimatedCostsProjectCosts.OverheadTotal,
                        Labour = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Labour].OverheadTotal ?? decimal.Zero,
                        Material = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Material].OverheadTotal ?? decimal.Zero,
                        Plant = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Plant].OverheadTotal ?? decimal.Zero,
                        Subcontract = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Subcontract].OverheadTotal ?? decimal.Zero,
                        Other = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Other].OverheadTotal ?? decimal.Zero
                    },
                    OverheadTotalIncludingEscalation = new ProjectSummaryResourceTypeValues()
                    {
                        Total = estimatedCostsProjectCosts.OverheadTotalIncludingEscalation,
                        Labour = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Labour].OverheadTotalIncludingEscalation ?? decimal.Zero,
                        Material = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Material].OverheadTotalIncludingEscalation ?? decimal.Zero,
                        Plant = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Plant].OverheadTotalIncludingEscalation ?? decimal.Zero,
                        Subcontract = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Subcontract].OverheadTotalIncludingEscalation ?? decimal.Zero,
                        Other = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Other].OverheadTotalIncludingEscalation ?? decimal.Zero
                    },
                    RiskAndOpportunities = new ProjectSummaryResourceTypeValues()
                    
                    {
                        Total = estimatedCostsProjectCosts.RiskAndOpportunitiesTotal,
                        Labour = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Labour].RiskAndOpportunitiesTotal ?? decimal.Zero,
                        Material = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Material].RiskAndOpportunitiesTotal ?? decimal.Zero,
                        Plant = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Plant].RiskAndOpportunitiesTotal ?? decimal.Zero,
                        Subcontract = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Subcontract].RiskAndOpportunitiesTotal ?? decimal.Zero,
                        Other = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Other].RiskAndOpportunitiesTotal ?? decimal.Zero
                    },
                    PremarginAdjustments = new ProjectSummaryResourceTypeValues()
                    {
                        Total = estimatedCostsProjectCosts.PremarginAdjustmentsTotal,
                        Labour = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Labour].PremarginAdjustmentsTotal ?? decimal.Zero,
                        Material = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Material].PremarginAdjustmentsTotal ?? decimal.Zero,
                        Plant = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Plant].PremarginAdjustmentsTotal ?? decimal.Zero,
                        Subcontract = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Subcontract].PremarginAdjustmentsTotal ?? decimal.Zero,
                        Other = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Other].PremarginAdjustmentsTotal ?? decimal.Zero
                    },
                    DirectTotalWithSellRates = new ProjectSummaryResourceTypeValues()
                    {
                        Total = estimatedCostsProjectCosts.DirectTotalFromResourcesWithSellRates,
                        Labour = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Labour].DirectTotalWithSellRates ?? decimal.Zero,
                        Material = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Material].DirectTotalWithSellRates ?? decimal.Zero,
                        Plant = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Plant].DirectTotalWithSellRates ?? decimal.Zero,
                        Subcontract = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Subcontract].DirectTotalWithSellRates ?? decimal.Zero,
                        Other = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Other].DirectTotalWithSellRates ?? decimal.Zero
                    },
                    DirectTotalWithoutSellRates = new ProjectSummaryResourceTypeValues()
                    {
                        Total = estimatedCostsProjectCosts.DirectTotalFromResourcesWithoutSellRates,
                        Labour = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Labour].DirectTotalWithoutSellRates ?? decimal.Zero,
                        Material = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Material].DirectTotalWithoutSellRates ?? decimal.Zero,
                        Plant = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Plant].DirectTotalWithoutSellRates ?? decimal.Zero,
                        Subcontract = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Subcontract].DirectTotalWithoutSellRates ?? decimal.Zero,
                        Other = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Other].DirectTotalWithoutSellRates ?? decimal.Zero
                    },
                    OverheadTotalWithSellRates = new ProjectSummaryResourceTypeValues()
                    {
                        Total = estimatedCostsProjectCosts.OverheadTotalFromResourcesWithSellRates,
                        Labour = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Labour].OverheadTotalWithSellRates ?? decimal.Zero,
                        Material = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Material].OverheadTotalWithSellRates ?? decimal.Zero,
                        Plant = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Plant].OverheadTotalWithSellRates ?? decimal.Zero,
                        Subcontract = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Subcontract].OverheadTotalWithSellRates ?? decimal.Zero,
                        Other = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Other].OverheadTotalWithSellRates ?? decimal.Zero
                    },
                    OverheadTotalWithoutSellRates = new ProjectSummaryResourceTypeValues()
                    {
                        Total = estimatedCostsProjectCosts.OverheadTotalFromResourcesWithoutSellRates,
                        Labour = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Labour].OverheadTotalWithoutSellRates ?? decimal.Zero,
                        Material = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Material].OverheadTotalWithoutSellRates ?? decimal.Zero,
                        Plant = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Plant].OverheadTotalWithoutSellRates ?? decimal.Zero,
                        Subcontract = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Subcontract].OverheadTotalWithoutSellRates ?? decimal.Zero,
                        Other = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Other].OverheadTotalWithoutSellRates ?? decimal.Zero
                    },
                    DirectEscalation = new ProjectSummaryResourceTypeValues()
                    {
                        Total = estimatedCostsProjectCosts.DirectEscalationTotal,
                        Labour = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Labour].DirectEscalationTotal ?? decimal.Zero,
                        Material = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Material].DirectEscalationTotal ?? decimal.Zero,
                        Plant = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Plant].DirectEscalationTotal ?? decimal.Zero,
                        Subcontract = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Subcontract].DirectEscalationTotal ?? decimal.Zero,
                        Other = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Other].DirectEscalationTotal ?? decimal.Zero
                    },
                    OverheadEscalation = new ProjectSummaryResourceTypeValues()
                    {
                        Total = estimatedCostsProjectCosts.OverheadEscalationTotal,
                        Labour = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Labour].OverheadEscalationTotal ??decimal.Zero,
                        Material = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Material].OverheadEscalationTotal ?? decimal.Zero,
                        Plant = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Plant].OverheadEscalationTotal ?? decimal.Zero,
                        Subcontract = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Subcontract].OverheadEscalationTotal ?? decimal.Zero,
                        Other = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Other].OverheadEscalationTotal ?? decimal.Zero
                    },
                    Escalation = new ProjectSummaryResourceTypeValues()
                    {
                        Total = estimatedCostsProjectCosts.TotalEscalation,
                        Labour = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Labour].TotalEscalation ?? decimal.Zero,
                        Material = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Material].TotalEscalation ?? decimal.Zero,
                        Plant = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Plant].TotalEscalation ?? decimal.Zero,
                        Subcontract = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Subcontract].TotalEscalation ?? decimal.Zero,
                        Other = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Other].TotalEscalation ?? decimal.Zero
                    },
                    EstimatedSubtotal = new ProjectSummaryResourceTypeValues()
                    {
                        Total = estimatedCostsProjectCosts.Subtotal,
                        Labour = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Labour].Subtotal ?? decimal.Zero,
                        Material = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Material].Subtotal ?? decimal.Zero,
                        Plant = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Plant].Subtotal ?? decimal.Zero,
                        Subcontract = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Subcontract].Subtotal ?? decimal.Zero,
                        Other = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Other].Subtotal ?? decimal.Zero
                    },
                    EstimatedTotal = new ProjectSummaryResourceTypeValues()
                    {
                        Total =  estimatedCostsProjectCosts.Total,
                        Labour = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Labour].Total ?? decimal.Zero,
                        Material = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Material].Total ?? decimal.Zero,
                        Plant = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Plant].Total ?? decimal.Zero,
                        Subcontract = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Subcontract].Total ?? decimal.Zero,
                        Other = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Other].Total ?? decimal.Zero
                    },
                    EstimatedTotalWithSell = new ProjectSummaryResourceTypeValues()
                    {
                        Total = estimatedCostsProjectCosts.TotalWithSell,
                        Labour = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Labour].TotalWithSellRates ?? decimal.Zero,
                        Material = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Material].TotalWithSellRates ?? decimal.Zero,
                        Plant = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Plant].TotalWithSellRates ?? decimal.Zero,
                        Subcontract = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Subcontract].TotalWithSellRates ?? decimal.Zero,
                        Other = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Other].TotalWithSellRates ?? decimal.Zero
                    },
                    EstimatedTotalWithoutSell = new ProjectSummaryResourceTypeValues()
                    {
                        Total = estimatedCostsProjectCosts.TotalWithoutSell,
                        Labour = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Labour].TotalWithoutSellRates ?? decimal.Zero,
                        Material = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Material].TotalWithoutSellRates ?? decimal.Zero,
                        Plant = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Plant].TotalWithoutSellRates ?? decimal.Zero,
                        Subcontract = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Subcontract].TotalWithoutSellRates ?? decimal.Zero,
                        Other = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Other].TotalWithoutSellRates ?? decimal.Zero
                    },
                    EstimatedTotalIncludingEscalation = new ProjectSummaryResourceTypeValues()
                    {
                        Total = estimatedCostsProjectCosts.TotalIncludingEscalation,
                        Labour = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Labour].TotalIncludingEscalation ?? decimal.Zero,
                        Material = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Material].TotalIncludingEscalation ?? decimal.Zero,
                        Plant = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Plant].TotalIncludingEscalation ?? decimal.Zero,
                        Subcontract = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Subcontract].TotalIncludingEscalation ?? decimal.Zero,
                        Other = estimatedCostsProjectCosts.ResourceTypeCosts[Enums.ResourceType.Other].TotalIncludingEscalation ?? decimal.Zero
                    },
                    MarginTotal = marginResultsProjectMarginResults.MarginTotal,
                    MarginTotalFromResourcesWithSellRates = marginResultsProjectMarginResults.MarginTotalFromResourcesWithSellRates,
                    BasicContractValue = marginResultsProjectMarginResults.BasicContractValue,
                    TaxAmount = marginResultsProjectMarginResults.TaxAmount,
                    ProjectTotal = marginResultsProjectMarginResults.ProjectTotal,
                    ProjectTotalWithTax = marginResultsProjectMarginResults.ProjectTotalWithTax,
                    FixedMargin = marginResultsProjectMarginResults.FixedMargin,
                    ProvisionalSumsMargin = marginResultsProjectMarginResults.ProvisionalSumsMargin,
                    RiskAndOpportunitiesMargin = marginResultsProjectMarginResults.RiskAndOpportunitiesMargin,
                    PremarginAdjustmentsMargin = marginResultsProjectMarginResults.PremarginAdjustmentsMargin,
                    PostmarginAdjustment = marginResultsProjectMarginResults.PostmarginAdjustment,
                    OverallMargin = marginResultsProjectMarginResults.OverallMargin,
                    CorporateMargin = marginResultsProjectMarginResults.CorporateMargin,
                    DirectSpecificMargin = marginResultsProjectMarginResults.DirectSpecificMargin,
                    DirectMarginFromResourcesWithSellRates = marginResultsProjectMarginResults.DirectMarginFromResourcesWithSellRates,
                    DirectMarginFromResourcesWithoutSellRates = marginResultsProjectMarginResults.DirectMarginFromResourcesWithoutSellRates,
                    OverheadMarginFromResourcesWithSellRates = marginResultsProjectMarginResults.OverheadMarginFromResourcesWithSellRates,
                    OverheadMarginFromResourcesWithoutSellRates = marginResultsProjectMarginResults.OverheadMarginFromResourcesWithoutSellRates,
                    OverheadSpecificMargin = marginResultsProjectMarginResults.OverheadSpecificMargin
                    
                }
            };

            return responseModel;
        }
    }
}
