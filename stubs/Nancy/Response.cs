// Stand-in for Nancy 1.x: Nancy.Response (status, content type, headers, body writer) and its
// extension methods WithHeader / AsAttachment.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Nancy
{
    public class Response : IDisposable
    {
        /// <summary>Writes nothing; the body of a response that has none.</summary>
        public static readonly Action<Stream> NoBody = s => { };

        public Response()
        {
            StatusCode = HttpStatusCode.OK;
            ContentType = "text/html";
            Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Contents = NoBody;
        }

        public HttpStatusCode StatusCode { get; set; }

        public string ContentType { get; set; }

        public string ReasonPhrase { get; set; }

        /// <summary>Header names are matched without regard to case; Set-Cookie may hold several
        /// cookies separated by a newline.</summary>
        public IDictionary<string, string> Headers { get; set; }

        /// <summary>Writes the body into the given stream when the host sends the response.</summary>
        public Action<Stream> Contents { get; set; }

        public virtual void Dispose()
        {
        }

        public static implicit operator Response(HttpStatusCode statusCode)
        {
            return new Response { StatusCode = statusCode };
        }

        public static implicit operator Response(int statusCode)
        {
            return new Response { StatusCode = (HttpStatusCode)statusCode };
        }

        public static implicit operator Response(string contents)
        {
            return new Response { Contents = GetStringContents(contents) };
        }

        public static implicit operator Response(Action<Stream> contents)
        {
            return new Response { Contents = contents };
        }

        protected static Action<Stream> GetStringContents(string contents)
        {
            return stream =>
            {
                var bytes = Encoding.UTF8.GetBytes(contents ?? string.Empty);
                stream.Write(bytes, 0, bytes.Length);
            };
        }
    }

    public static class ResponseExtensions
    {
        /// <summary>
        /// Sets a header. Content-Type goes to ContentType. A second Set-Cookie is kept beside the
        /// first so several cookies can be sent.
        /// </summary>
        public static Response WithHeader(this Response response, string header, string value)
        {
            if (string.Equals(header, "Content-Type", StringComparison.OrdinalIgnoreCase))
            {
                response.ContentType = value;
                return response;
            }

            if (string.Equals(header, "Set-Cookie", StringComparison.OrdinalIgnoreCase) &&
                response.Headers.TryGetValue(header, out var existing) && !string.IsNullOrEmpty(existing))
            {
                response.Headers[header] = existing + "\n" + value;
                return response;
            }

            response.Headers[header] = value;
            return response;
        }

        /// <summary>
        /// Makes the browser save the body as a file. With no file name the name of the file the
        /// response reads from is used, when it has one.
        /// </summary>
        public static Response AsAttachment(this Response response, string fileName = null, string contentType = null)
        {
            var name = fileName;
            if (name == null && response is Responses.GenericFileResponse fileResponse)
            {
                name = fileResponse.Filename;
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("A file name is needed for an attachment.", nameof(fileName));
            }

            if (contentType != null)
            {
                response.ContentType = contentType;
            }

            response.Headers["Content-Disposition"] = "attachment; filename=\"" + name.Replace("\"", "") + "\"";
            return response;
        }
    }
}
