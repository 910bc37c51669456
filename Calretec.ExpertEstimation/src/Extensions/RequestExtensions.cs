using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Extensions
{
    /// <summary>
    /// Extension for creating actual requests to respond to.
    /// </summary>
    public static class RequestExtensions
    {
        /// <summary>
        /// Wraps the request with the context it runs in.
        /// </summary>
        public static RequestBase<T> CreateRequest<T>(this T request, ICurrentContext currentContext) where T : IRequest
        {
            return new RequestBase<T>(request, currentContext);
        }
    }
}
