/*
 * Common fields for every response: an error flag with title and detail, and an HTTP status that
 * starts as 200 OK.
 */
using System.Net;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public abstract class ResponseModelBase : IResponseModelBase
    {
        public bool ErrorOccurred { get; set; }
        public string? ErrorTitle { get; set; }
        public string? ErrorDetail { get; set; }
        /// <summary>
        /// The status stays OK unless a caller changes it, even when ErrorOccurred is set to true.
        /// </summary>
        public HttpStatusCode StatusCode { get; set; } = HttpStatusCode.OK;
    }
}
