// Stand-in for Nancy 1.x: Nancy.Responses (JsonResponse, DefaultJsonSerializer, TextResponse,
// RedirectResponse, StreamResponse, GenericFileResponse), serializing JSON with Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Nancy.Json;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Nancy
{
    /// <summary>
    /// This interface has no CanSerialize method, unlike Nancy's ISerializer, so callers here check
    /// JSON content types with the static DefaultJsonSerializer.IsJsonType instead.
    /// </summary>
    public interface ISerializer
    {
        IEnumerable<string> Extensions { get; }

        void Serialize<TModel>(string contentType, TModel model, Stream outputStream);
    }
}

namespace Nancy.Responses
{
    /// <summary>
    /// Writes models as UTF-8 JSON. Property names are camel-cased unless
    /// JsonSettings.RetainCasing is set; output longer than JsonSettings.MaxJsonLength characters
    /// is refused with an InvalidOperationException.
    /// </summary>
    public class DefaultJsonSerializer : ISerializer
    {
        public IEnumerable<string> Extensions
        {
            get { yield return "json"; }
        }

        public void Serialize<TModel>(string contentType, TModel model, Stream outputStream)
        {
            var json = ToJson(model);
            var bytes = new UTF8Encoding(false).GetBytes(json);
            outputStream.Write(bytes, 0, bytes.Length);
        }

        public static string ToJson(object model)
        {
            var json = JsonConvert.SerializeObject(model, CreateSettings());
            if (json.Length > JsonSettings.MaxJsonLength)
            {
                throw new InvalidOperationException(
                    $"The JSON is {json.Length} characters long, more than JsonSettings.MaxJsonLength ({JsonSettings.MaxJsonLength}).");
            }
            return json;
        }

        public static JsonSerializerSettings CreateSettings()
        {
            var settings = new JsonSerializerSettings
            {
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
            };
            if (!JsonSettings.RetainCasing)
            {
                settings.ContractResolver = new DefaultContractResolver
                {
                    NamingStrategy = new CamelCaseNamingStrategy { ProcessDictionaryKeys = false }
                };
            }
            return settings;
        }

        /// <summary>application/json, text/json, and any "+json" suffixed type.</summary>
        public static bool IsJsonType(string contentType)
        {
            if (string.IsNullOrWhiteSpace(contentType))
            {
                return false;
            }
            var mediaType = contentType.Split(';')[0].Trim().ToLowerInvariant();
            return mediaType == "application/json" || mediaType == "text/json" ||
                   (mediaType.StartsWith("application/") && mediaType.EndsWith("+json"));
        }
    }

    public class JsonResponse : Response
    {
        public JsonResponse(object model, ISerializer serializer)
        {
            if (serializer == null)
            {
                throw new InvalidOperationException("JSON Serializer not set");
            }
            ContentType = "application/json; charset=utf-8";
            Contents = stream => serializer.Serialize(ContentType, model, stream);
        }
    }

    public class TextResponse : Response
    {
        public TextResponse(string contents, string contentType = "text/plain", Encoding encoding = null)
        {
            var enc = encoding ?? new UTF8Encoding(false);
            ContentType = contentType ?? "text/plain";
            Contents = stream =>
            {
                var bytes = enc.GetBytes(contents ?? string.Empty);
                stream.Write(bytes, 0, bytes.Length);
            };
        }
    }

    public class RedirectResponse : Response
    {
        public enum RedirectType
        {
            Permanent,
            Temporary,
            SeeOther
        }

        public RedirectResponse(string location, RedirectType type = RedirectType.SeeOther)
        {
            // "~/x" names a path from the site's root.
            if (location != null && location.StartsWith("~"))
            {
                location = location.Substring(1);
            }
            Headers["Location"] = location;
            ContentType = "text/html";
            switch (type)
            {
                case RedirectType.Permanent:
                    StatusCode = HttpStatusCode.MovedPermanently;
                    break;
                case RedirectType.Temporary:
                    StatusCode = HttpStatusCode.TemporaryRedirect;
                    break;
                default:
                    StatusCode = HttpStatusCode.SeeOther;
                    break;
            }
        }
    }

    public class StreamResponse : Response
    {
        public StreamResponse(Func<Stream> source, string contentType)
        {
            ContentType = contentType;
            Contents = stream =>
            {
                using (var input = source())
                {
                    input.CopyTo(stream);
                }
            };
        }
    }

    /// <summary>
    /// Sends a file from disk. A relative path is taken from the application's root path; a
    /// missing file gives 404 with no body.
    /// </summary>
    public class GenericFileResponse : Response
    {
        /// <summary>
        /// The context argument is not used here, and no ETag header is sent. Nancy uses the
        /// context to answer 304 Not Modified when the request's If-None-Match or If-Modified-Since
        /// matches the file.
        /// </summary>
        public GenericFileResponse(string filePath, string contentType, NancyContext context)
        {
            var fullPath = Path.IsPathRooted(filePath)
                ? filePath
                : Path.Combine(DefaultRootPathProvider.CurrentRootPath, filePath);

            Filename = Path.GetFileName(fullPath);
            ContentType = contentType ?? MimeTypes.GetMimeType(fullPath);

            var info = new FileInfo(fullPath);
            if (!info.Exists)
            {
                StatusCode = HttpStatusCode.NotFound;
                ContentType = "text/html";
                return;
            }

            FullPath = info.FullName;
            Length = info.Length;
            StatusCode = HttpStatusCode.OK;
            Headers["Last-Modified"] = info.LastWriteTimeUtc.ToString("R");
            Contents = stream =>
            {
                using (var file = new FileStream(FullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    file.CopyTo(stream);
                }
            };
        }

        public GenericFileResponse(string filePath, NancyContext context)
            : this(filePath, MimeTypes.GetMimeType(filePath), context)
        {
        }

        /// <summary>The file's name without its folder.</summary>
        public string Filename { get; }

        /// <summary>The file's full path; null when the file does not exist.</summary>
        public string FullPath { get; }

        /// <summary>The file's size in bytes, or -1 when it does not exist.</summary>
        public long Length { get; } = -1;
    }

    /// <summary>Content types by file extension, for static files.</summary>
    public static class MimeTypes
    {
        /// <summary>
        /// This table is much shorter than Nancy's, so any extension not listed here gets
        /// application/octet-stream.
        /// </summary>
        private static readonly Dictionary<string, string> Types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".html", "text/html" }, { ".htm", "text/html" }, { ".css", "text/css" },
            { ".js", "application/javascript" }, { ".json", "application/json" }, { ".map", "application/json" },
            { ".xml", "application/xml" }, { ".txt", "text/plain" }, { ".png", "image/png" },
            { ".jpg", "image/jpeg" }, { ".jpeg", "image/jpeg" }, { ".gif", "image/gif" },
            { ".svg", "image/svg+xml" }, { ".ico", "image/x-icon" }, { ".woff", "font/woff" },
            { ".woff2", "font/woff2" }, { ".ttf", "font/ttf" }, { ".eot", "application/vnd.ms-fontobject" },
            { ".otf", "font/otf" }, { ".zip", "application/zip" }, { ".pdf", "application/pdf" },
        };

        public static string GetMimeType(string fileName)
        {
            var ext = Path.GetExtension(fileName ?? string.Empty);
            return ext != null && Types.TryGetValue(ext, out var type) ? type : "application/octet-stream";
        }
    }
}
