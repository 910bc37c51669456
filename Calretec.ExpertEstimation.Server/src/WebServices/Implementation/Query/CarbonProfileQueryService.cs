/*
 * Returns the carbon profiles and factors of the current call's project, either all of them or
 * only those with the requested ids. Both methods copy the domain service's result into a new
 * response one field at a time. Any exception is logged and added to the response as an error
 * message instead of being rethrown. Fields copied before the failure stay set.
 */
using Autofac;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Shared;
using Serilog;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public sealed partial class CarbonProfileQueryService : ICarbonProfileQueryService
    {
        private readonly ICurrentContext _currentContext;
        public CarbonProfileQueryService(ICurrentContext currentContext, ICarbonProfileQueryDomainService queryDomainService)
        {
            _currentContext = currentContext;
            _queryDomainService = queryDomainService;
        }

        public CarbonProfileResponse GetProfiles(CarbonProfileRequest request)
        {
            var response = new CarbonProfileResponse();

            try
            {
                var result = _queryDomainService.GetProfiles(_currentContext.ProjectId);

                response.Profiles = result.Profiles;
                response.Factors = result.Factors;
                response.FactorsLockId = result.FactorsLockId;
                // The cast throws when the result's grouping map is not a Dictionary<string,
                // Guid>. That exception is caught below, and by then Profiles, Factors and
                // FactorsLockId have already been filled in.
                response.FactorIdByGrouping = (Dictionary<string, Guid>)result.FactorIdByGrouping;
            }
            catch (Exception ex)
            {
                // The error message gets a freshly generated id and the exception's text, and the
                // response is still returned normally.
                Log.Error(ex, "Failed to get carbon profiles");
                ((ResponseBase)response).ErrorMessages.Add(new ResponseMessage(Guid.NewGuid(), ex.Message));
            }

            return response;
        }

        public CarbonProfileResponse GetProfilesById(ByIdRequest byIdRequest)
        {
            var response = new CarbonProfileResponse();

            try
            {
                // The same project scoping applies here, narrowed to the requested Ids. Failures
                // are handled exactly as in GetProfiles.
                var result = _queryDomainService.GetProfilesById(_currentContext.ProjectId, byIdRequest.Ids);

                response.Profiles = result.Profiles;
                response.Factors = result.Factors;
                response.FactorsLockId = result.FactorsLockId;
                response.FactorIdByGrouping = (Dictionary<string, Guid>)result.FactorIdByGrouping;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to get carbon profiles by Id");
                ((ResponseBase)response).ErrorMessages.Add(new ResponseMessage(Guid.NewGuid(), ex.Message));
            }

            return response;
        }
    }
}
