/*
 * Declares the error and status values a response carries: a flag, a title, detail text and an
 * HTTP status code.
 */
using System.Net;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public interface IResponseModelBase
    {
        bool ErrorOccurred { get; set; }
        string ErrorTitle { get; set; }
        string ErrorDetail { get; set; }
        HttpStatusCode StatusCode { get; set; }
    }
}
