/*
 * Gives typed filters an untyped entry point, so code holding only IApiQueryFilter can apply any
 * of them to a query.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;

namespace Calretec.ExpertEstimation.Domain.API
{
    public abstract class ApiQueryFilter<TQueryableThing, TRequestModel> : IApiQueryFilter
        where TRequestModel : IRequestModel
    {
        /// <summary>
        /// The request model cast throws InvalidCastException at once if the model is not
        /// TRequestModel, but the element cast is only part of the query until it runs.
        /// </summary>
        public IQueryable<object> Filter(IQueryable<object> toFilter, IRequestModel requestModel)
            => DoFilter(toFilter.Cast<TQueryableThing>(), (TRequestModel)requestModel);

        protected abstract IQueryable<object> DoFilter(IQueryable<TQueryableThing> toFilter, TRequestModel requestModel);
    }
}
