/*
 * Serializes a ResponseModelBase into a Nancy response whose HTTP status is the model's own
 * StatusCode. XML or JSON is chosen from the request's Accept header. JSON is produced by
 * Newtonsoft with the shared JsonHelper settings and written as UTF-8. XML is written by a
 * DataContractSerializer for the model type, indented, in UTF-8.
 */
using Nancy;
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using Newtonsoft.Json;
using JsonHelper = Calretec.ExpertEstimation.APIv2Models.Extensions.JsonHelper;

namespace Calretec.ExpertEstimation.Server.WebSites
{
    public static class NancyModuleExtensions
    {
        public static Response GetResponseAsRequestedContentType<TModel>(
            this NancyModule module,
            TModel responseModel) where TModel : ResponseModelBase
        {
            // Only the first Accept entry is checked, and it must equal application/xml exactly.
            // For example, "text/xml" or "application/json, application/xml" both get JSON.
            var headerValue = module.Request.Headers.Accept.Select(ct => ct.Item1).FirstOrDefault();

            if (headerValue == "application/xml")
            {
                return ToXml(responseModel);
            }
            return ToJson(responseModel);
        }

        private static Response ToJson<TModel>(TModel model) where TModel : ResponseModelBase
        {
            // Serializing before the response is built means a serialization error is thrown here,
            // not while the body is being streamed.
            var json = JsonConvert.SerializeObject(model, JsonHelper.Settings);
            return new Response()
            {
                Contents = stream =>
                {
                    var responseBytes = Encoding.UTF8.GetBytes(json);
                    stream.Write(responseBytes, 0, responseBytes.Length);
                },
                ContentType = "application/json; charset=utf-8",
                StatusCode = (HttpStatusCode)model.StatusCode
            };
        }

        private static Response ToXml<TModel>(TModel model) where TModel : ResponseModelBase
        {
            return new Response()
            {
                Contents = stream =>
                {
                    // The XML is written while Nancy streams the body, so a serialization error
                    // surfaces only at that point.
                    var serializer = new DataContractSerializer(typeof(TModel));
                    using (var xmlWriter = new XmlTextWriter(stream, Encoding.UTF8))
                    {
                        xmlWriter.Formatting = System.Xml.Formatting.Indented;
                        serializer.WriteObject(xmlWriter, model);
                    }
                },
                ContentType = "application/xml",
                StatusCode = (HttpStatusCode)model.StatusCode
            };
        }
    }
}
