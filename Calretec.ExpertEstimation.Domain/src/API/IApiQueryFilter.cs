/*
 * Contract for narrowing an untyped object query using the values of a request model.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API
{
    public interface IApiQueryFilter
    {
        IQueryable<object> Filter(IQueryable<object> toFilter, IRequestModel requestModel);
    }
}
