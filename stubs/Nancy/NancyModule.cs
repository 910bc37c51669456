// Stand-in for Nancy 1.x: Nancy.INancyModule / NancyModule (routes declared with Get[path] and
// Post[path], module path, Before hooks, Response formatter, View renderer), Nancy.IResponseFormatter
// with its AsJson/AsText/AsRedirect/FromStream extensions, and Nancy.Responses.Negotiation.Negotiator.
using System;
using System.Collections.Generic;
using System.IO;
using Nancy.Responses;
using Nancy.Responses.Negotiation;
using Nancy.Routing;

namespace Nancy
{
    public interface INancyModule
    {
        string ModulePath { get; }

        NancyContext Context { get; set; }

        Request Request { get; }

        IEnumerable<Route> Routes { get; }

        BeforePipeline Before { get; set; }

        AfterPipeline After { get; set; }
    }

    public abstract class NancyModule : INancyModule
    {
        private readonly List<Route> _routes = new List<Route>();

        protected NancyModule()
            : this(string.Empty)
        {
        }

        protected NancyModule(string modulePath)
        {
            ModulePath = modulePath ?? string.Empty;
            Before = new BeforePipeline();
            After = new AfterPipeline();
        }

        public string ModulePath { get; }

        public NancyContext Context { get; set; }

        public Request Request => Context?.Request;

        public IEnumerable<Route> Routes => _routes;

        /// <summary>Hooks that run before this module's routes; a non-null response ends the
        /// request with it and the route is not run.</summary>
        public BeforePipeline Before { get; set; }

        /// <summary>Hooks that run after this module's routes.</summary>
        public AfterPipeline After { get; set; }

        public RouteBuilder Get => new RouteBuilder("GET", this);

        public RouteBuilder Post => new RouteBuilder("POST", this);

        public RouteBuilder Put => new RouteBuilder("PUT", this);

        public RouteBuilder Delete => new RouteBuilder("DELETE", this);

        /// <summary>
        /// Each read builds a new formatter over the current Context. In Nancy the module's
        /// Response is a property that is set when the module is built.
        /// </summary>
        public IResponseFormatter Response => new DefaultResponseFormatter(Context);

        public ViewRenderer View => new ViewRenderer(this);

        public class RouteBuilder
        {
            private readonly string _method;
            private readonly NancyModule _module;

            public RouteBuilder(string method, NancyModule module)
            {
                _method = method;
                _module = module;
            }

            /// <summary>Adds a route for the path below the module path; "{name}" segments capture
            /// values into the route's parameters.</summary>
            public Func<dynamic, dynamic> this[string path]
            {
                set { AddRoute(string.Empty, path, value); }
            }

            /// <summary>Adds a named route; the name is readable from
            /// Context.ResolvedRoute.Description.Name.</summary>
            public Func<dynamic, dynamic> this[string name, string path]
            {
                set { AddRoute(name, path, value); }
            }

            private void AddRoute(string name, string path, Func<dynamic, dynamic> action)
            {
                var fullPath = RoutePath.Combine(_module.ModulePath, path);
                _module._routes.Add(new Route(new RouteDescription(name ?? string.Empty, _method, fullPath), action));
            }
        }

        public class ViewRenderer
        {
            private readonly NancyModule _module;

            public ViewRenderer(NancyModule module)
            {
                _module = module;
            }

            public Negotiator this[string viewName] => this[viewName, null];

            public Negotiator this[object model] => this[null, model];

            public Negotiator this[string viewName, object model]
            {
                get
                {
                    var negotiator = new Negotiator(_module.Context);
                    negotiator.NegotiationContext.ViewName = viewName;
                    negotiator.NegotiationContext.DefaultModel = model;
                    negotiator.NegotiationContext.ModulePath = _module.ModulePath;
                    negotiator.NegotiationContext.ModuleName = _module.GetType().Name;
                    return negotiator;
                }
            }
        }
    }

    public interface IResponseFormatter
    {
        NancyContext Context { get; }

        IEnumerable<ISerializer> Serializers { get; }
    }

    public class DefaultResponseFormatter : IResponseFormatter
    {
        public DefaultResponseFormatter(NancyContext context)
        {
            Context = context;
        }

        public NancyContext Context { get; }

        public IEnumerable<ISerializer> Serializers
        {
            // Only a JSON serializer is offered here. Nancy's formatter offers the serializers
            // registered with the application.
            get { yield return new DefaultJsonSerializer(); }
        }
    }

    public static class FormatterExtensions
    {
        public static Response AsJson<TModel>(this IResponseFormatter formatter, TModel model, HttpStatusCode statusCode = HttpStatusCode.OK)
        {
            // The formatter argument is not used: a new DefaultJsonSerializer always writes the
            // model. Nancy's AsJson takes the JSON serializer from the formatter's Serializers.
            return new JsonResponse(model, new DefaultJsonSerializer()) { StatusCode = statusCode };
        }

        public static Response AsText(this IResponseFormatter formatter, string contents, string contentType)
        {
            return new TextResponse(contents, contentType);
        }

        public static Response AsText(this IResponseFormatter formatter, string contents)
        {
            return new TextResponse(contents);
        }

        public static Response AsRedirect(this IResponseFormatter formatter, string location, RedirectResponse.RedirectType type = RedirectResponse.RedirectType.SeeOther)
        {
            return new RedirectResponse(location, type);
        }

        public static Response FromStream(this IResponseFormatter formatter, Func<Stream> streamDelegate, string contentType)
        {
            return new StreamResponse(streamDelegate, contentType);
        }

        public static Response FromStream(this IResponseFormatter formatter, Stream stream, string contentType)
        {
            return new StreamResponse(() => stream, contentType);
        }
    }

    public static class NegotiatorExtensions
    {
        /// <summary>Adds a header to the response the negotiator will produce.</summary>
        public static Negotiator WithHeader(this Negotiator negotiator, string header, string value)
        {
            negotiator.NegotiationContext.Headers.Add(Tuple.Create(header, value));
            return negotiator;
        }
    }
}

namespace Nancy.Responses.Negotiation
{
    /// <summary>What a route asked for: a view and/or model, plus headers and status. The engine
    /// turns it into a response (the view rendered as HTML, or the model as JSON when no view
    /// was named).</summary>
    public class Negotiator
    {
        public Negotiator(NancyContext context)
        {
            // The context argument is ignored, so each negotiator starts with its own empty
            // NegotiationContext. In Nancy the negotiator takes the NegotiationContext of the
            // NancyContext it is given.
            NegotiationContext = new NegotiationContext();
        }

        public NegotiationContext NegotiationContext { get; }
    }

    public class NegotiationContext
    {
        public string ViewName { get; set; }

        public object DefaultModel { get; set; }

        public string ModulePath { get; set; }

        public string ModuleName { get; set; }

        public HttpStatusCode? StatusCode { get; set; }

        public IList<Tuple<string, string>> Headers { get; } = new List<Tuple<string, string>>();
    }
}
