// Stand-in for Nancy 1.x: Nancy.Request, Nancy.RequestHeaders and Nancy.Url (the incoming
// request as modules and hooks read it: method, path, query, form, headers, cookies, body).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace Nancy
{
    public class Url
    {
        public string Scheme { get; set; } = "http";
        public string HostName { get; set; } = "localhost";
        public int? Port { get; set; }
        public string BasePath { get; set; } = string.Empty;
        public string Path { get; set; } = "/";
        /// <summary>The query string with its leading '?', or empty.</summary>
        public string Query { get; set; } = string.Empty;

        public string SiteBase => $"{Scheme}://{HostName}" + (Port.HasValue ? ":" + Port.Value.ToString(CultureInfo.InvariantCulture) : string.Empty);

        public override string ToString()
        {
            return SiteBase + BasePath + Path + Query;
        }
    }

    /// <summary>
    /// Request headers, matched without regard to case. The indexer gives an empty list for a
    /// missing header.
    /// </summary>
    public class RequestHeaders : IEnumerable<KeyValuePair<string, IEnumerable<string>>>
    {
        private readonly Dictionary<string, IEnumerable<string>> _headers;

        public RequestHeaders(IDictionary<string, IEnumerable<string>> headers)
        {
            _headers = new Dictionary<string, IEnumerable<string>>(StringComparer.OrdinalIgnoreCase);
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    _headers[header.Key] = header.Value?.ToArray() ?? new string[0];
                }
            }
        }

        public IEnumerable<string> this[string name]
        {
            get { return _headers.TryGetValue(name, out var values) ? values : Enumerable.Empty<string>(); }
        }

        public IEnumerable<string> Keys => _headers.Keys;

        /// <summary>
        /// The Accept media ranges with their quality, highest quality first; ranges of equal
        /// quality keep the order the client sent them in.
        /// </summary>
        public IEnumerable<Tuple<string, decimal>> Accept
        {
            get
            {
                var ranges = new List<Tuple<string, decimal>>();
                foreach (var part in this["Accept"].SelectMany(v => v.Split(',')))
                {
                    var pieces = part.Split(';');
                    var mediaRange = pieces[0].Trim();
                    if (mediaRange.Length == 0)
                    {
                        continue;
                    }
                    var quality = 1m;
                    foreach (var parameter in pieces.Skip(1))
                    {
                        var kv = parameter.Split('=');
                        if (kv.Length == 2 && kv[0].Trim() == "q" &&
                            decimal.TryParse(kv[1].Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out var q))
                        {
                            quality = q;
                        }
                    }
                    ranges.Add(Tuple.Create(mediaRange, quality));
                }
                return ranges.Select((r, i) => new { r, i }).OrderByDescending(x => x.r.Item2).ThenBy(x => x.i).Select(x => x.r).ToList();
            }
        }

        public string ContentType => this["Content-Type"].FirstOrDefault() ?? string.Empty;

        public string UserAgent => this["User-Agent"].FirstOrDefault() ?? string.Empty;

        public IEnumerator<KeyValuePair<string, IEnumerable<string>>> GetEnumerator()
        {
            return _headers.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Request
    {
        public Request(string method, Url url, Stream body = null, IDictionary<string, IEnumerable<string>> headers = null, string ip = null)
        {
            // A null method becomes GET and a null url becomes a default Url in this stub, while
            // Nancy's Request throws for an empty method or a null url.
            Method = (method ?? "GET").ToUpperInvariant();
            Url = url ?? new Url();
            Headers = new RequestHeaders(headers);
            UserHostAddress = ip;

            // The body is copied so it can be read more than once (form parsing, then binding).
            var buffered = new MemoryStream();
            // Body here is a plain buffered copy, while Nancy's Request.Body is a RequestStream.
            body?.CopyTo(buffered);
            buffered.Position = 0;
            Body = buffered;

            Query = ParseUrlEncoded(Url.Query.TrimStart('?'));
            // Only url-encoded bodies fill Form here, and there are no uploaded files, while Nancy
            // also parses multipart/form-data bodies into Form and Files.
            Form = Headers.ContentType.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase)
                ? ParseUrlEncoded(ReadBodyText())
                : new DynamicDictionary();
            Cookies = ParseCookies(Headers["Cookie"]);
        }

        public string Method { get; }

        public Url Url { get; }

        /// <summary>The path below the site's base, starting with '/'.</summary>
        public string Path => Url.Path;

        public RequestHeaders Headers { get; }

        /// <summary>The body, positioned at its start.</summary>
        public Stream Body { get; }

        public dynamic Query { get; }

        public dynamic Form { get; }

        public IDictionary<string, string> Cookies { get; }

        public string UserHostAddress { get; }

        internal string ReadBodyText()
        {
            Body.Position = 0;
            var reader = new StreamReader(Body, Encoding.UTF8, true, 4096, true);
            var text = reader.ReadToEnd();
            Body.Position = 0;
            return text;
        }

        /// <summary>Parses "a=1&amp;b=2"; a repeated key keeps all its values, joined by commas.</summary>
        public static DynamicDictionary ParseUrlEncoded(string text)
        {
            var result = new DynamicDictionary();
            if (string.IsNullOrEmpty(text))
            {
                return result;
            }
            foreach (var pair in text.Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }
                var index = pair.IndexOf('=');
                var key = WebUtility.UrlDecode(index < 0 ? pair : pair.Substring(0, index));
                var value = index < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(index + 1));
                if (result.ContainsKey(key))
                {
                    result[key] = (string)result[key] + "," + value;
                }
                else
                {
                    result[key] = value;
                }
            }
            return result;
        }

        private static IDictionary<string, string> ParseCookies(IEnumerable<string> cookieHeaders)
        {
            var cookies = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (var header in cookieHeaders)
            {
                foreach (var part in header.Split(';'))
                {
                    var index = part.IndexOf('=');
                    if (index <= 0)
                    {
                        continue;
                    }
                    var name = part.Substring(0, index).Trim();
                    var value = WebUtility.UrlDecode(part.Substring(index + 1).Trim());
                    if (!cookies.ContainsKey(name))
                    {
                        cookies[name] = value;
                    }
                }
            }
            return cookies;
        }
    }
}
