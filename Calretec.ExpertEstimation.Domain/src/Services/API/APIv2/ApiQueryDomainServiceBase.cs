/*
 * Builds error response models and narrows entity collections through registered query filters for
 * the API v2 query services that derive from it. Subclasses call CreateErrorResponse to return
 * early when a check fails, and call Filter to run every filter whose metadata matches both the
 * entity type and the request model type over a collection.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
using Calretec.ExpertEstimation.Domain.API;
using System;
using System.Net;

namespace Calretec.ExpertEstimation.Domain.Services.API.APIv2
{
    public abstract class ApiQueryDomainServiceBase : DomainService
    {
        private readonly IEnumerable<Meta<IApiQueryFilter, ApiQueryFilterMetadata>> _queryFilters;

        protected ApiQueryDomainServiceBase(IEnumerable<Meta<IApiQueryFilter, ApiQueryFilterMetadata>> queryFilters)
        {
            _queryFilters = queryFilters;
        }

        /// <summary>
        /// The status defaults to OK, so a caller that omits it gets a response flagged as an error
        /// but carrying a 200 status.
        /// </summary>
        protected TResponseModel CreateErrorResponse<TResponseModel>(string errorTitle, string errorDetail, HttpStatusCode statusCode = HttpStatusCode.OK)
            where TResponseModel : ResponseModelBase, new()
        {
            var responseModel = new TResponseModel
            {
                ErrorOccurred = true,
                ErrorTitle = errorTitle,
                ErrorDetail = errorDetail,
                StatusCode = statusCode,
            };

            return responseModel;
        }

        protected TResponseModel CreateErrorResponse<TResponseModel>(string errorTitle, string errorDetail, Guid? projectId, HttpStatusCode statusCode)
            where TResponseModel : EntityResponseModel, new()
        {
            var responseModel = CreateErrorResponse<TResponseModel>(errorTitle, errorDetail, statusCode);
            // A null project id leaves ProjectId at the model's default instead of overwriting it.
            if (projectId.HasValue)
                responseModel.ProjectId = projectId;
            return responseModel;
        }

        protected T[] Filter<T, TRequestModel>(IEnumerable<T> targets, TRequestModel requestModel) where TRequestModel : IRequestModel  
        {
            // Targets are viewed as a queryable of object so that filters sharing one signature
            // can handle any entity type.
            var queryableTargets = targets.AsQueryable().Cast<object>();

            var eligibleQueryFilters = _queryFilters.Where(qf => qf.Metadata.Entity == typeof(T) && qf.Metadata.RequestModel == typeof(TRequestModel));

            // Filters run in sequence, each receiving the previous filter's output; with no
            // matching filter, every target comes back unchanged.
            foreach (var queryFilter in eligibleQueryFilters)
                queryableTargets = queryFilter.Value.Filter(queryableTargets, requestModel);

            // The first ToArray runs the composed query once, and Cast then restores the element
            // type.
            return queryableTargets.ToArray().Cast<T>().ToArray();
        }
    }
}
