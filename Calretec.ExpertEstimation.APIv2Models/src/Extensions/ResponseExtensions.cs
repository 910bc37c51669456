/*
 * Puts response models into an error or a success state. The error builders log at Error level,
 * create a new model and fill its error flag, title, detail and status. The success path changes
 * an existing model, setting it to OK and clearing the error text.
 */
using Serilog;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
using System;
using System.Dynamic;
using System.Net;

namespace Calretec.ExpertEstimation.APIv2Models.Extensions
{
    public static class ResponseExtensions
    {
        public static TResponseModel CreateErrorResponse<TResponseModel>(string errorTitle, string errorDetail, HttpStatusCode statusCode)
            where TResponseModel : ResponseModelBase, new()
        {
            Log.Error($"Api query resulted in an error:\r\n{errorTitle} - {errorDetail}.\r\nHttp Status: {statusCode}");

            var model = new TResponseModel();
            model.ErrorOccurred = true;
            model.ErrorTitle = errorTitle;
            model.ErrorDetail = errorDetail;
            model.StatusCode = statusCode;
            return model;
        }

        /// <summary>
        /// For entity responses, the base builder fills the error fields, then the project id is
        /// copied only when one is given, so a null keeps the model's default.
        /// </summary>
        public static TResponseModel CreateErrorResponse<TResponseModel>(
            string errorTitle, string errorDetail, Guid? projectId, HttpStatusCode statusCode)
            where TResponseModel : EntityResponseModel, new()
        {
            var model = CreateErrorResponse<TResponseModel>(errorTitle, errorDetail, statusCode);
            
            if (projectId.HasValue) model.ProjectId = projectId;

            return model;
        }

        /// <summary>
        /// Changes and returns the same instance, so it can end a chain of calls. Any status set
        /// earlier is overwritten with 200.
        /// </summary>
        public static TResponseModel PopulateSuccessfulResponse<TResponseModel>(this TResponseModel model)
            where TResponseModel : ResponseModelBase
        {
            model.StatusCode = HttpStatusCode.OK;
            model.ErrorOccurred = false;
            // Error text is cleared to empty strings, not null.
            model.ErrorTitle = string.Empty;
            model.ErrorDetail = string.Empty;

            Log.Verbose("[AQDSB] - API Response model of type {modelType} successfully generated.", model.GetType().Name);

            return model;
        }
    }
}
