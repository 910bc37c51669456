// Stand-in for Nancy 1.x: Nancy.Bootstrapper.INancyBootstrapper / NancyBootstrapperBase<T> and
// the engine (Nancy.INancyEngine) that runs one request: static content, before-hooks, route
// resolution, module hooks, the route, response conversion, after-hooks and error hooks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using Nancy.Conventions;
using Nancy.Metadata.Modules;
using Nancy.Responses;
using Nancy.Responses.Negotiation;
using Nancy.Routing;
using Nancy.ViewEngines;

namespace Nancy
{
    public interface INancyEngine
    {
        /// <summary>Runs the request and returns its context with the Response set. The caller
        /// disposes the context after sending the response.</summary>
        NancyContext HandleRequest(Request request, Action<NancyContext> preRequest);
    }
}

namespace Nancy.Bootstrapper
{
    public interface INancyBootstrapper : IDisposable
    {
        void Initialise();

        INancyEngine GetEngine();
    }

    /// <summary>
    /// Finds the modules, metadata modules and IApplicationStartup tasks in the loaded
    /// assemblies that use Nancy, builds the route cache once (by creating each module), and
    /// serves requests through a container made for each request.
    /// </summary>
    public abstract class NancyBootstrapperBase<TContainer> : INancyBootstrapper, INancyEngine
        where TContainer : class
    {
        private readonly RouteResolver _resolver = new RouteResolver();
        private RouteCache _routeCache = new RouteCache();
        private IPipelines _applicationPipelines;
        private bool _initialised;

        protected NancyConventions Conventions { get; private set; }

        protected TContainer ApplicationContainer { get; private set; }

        protected virtual IRootPathProvider RootPathProvider => new DefaultRootPathProvider();

        protected IReadOnlyList<Type> ModuleTypes { get; private set; } = new Type[0];

        protected IReadOnlyList<Type> MetadataModuleTypes { get; private set; } = new Type[0];

        protected IReadOnlyList<Type> ApplicationStartupTypes { get; private set; } = new Type[0];

        protected IRouteCacheProvider RouteCacheProvider { get; }

        protected NancyBootstrapperBase()
        {
            RouteCacheProvider = new DefaultRouteCacheProvider(() => _routeCache);
        }

        public void Initialise()
        {
            if (_initialised)
            {
                return;
            }
            _initialised = true;

            DefaultRootPathProvider.CurrentRootPath = RootPathProvider.GetRootPath();
            Conventions = new NancyConventions();
            ConfigureConventions(Conventions);

            var types = ScanTypes();
            ModuleTypes = types.Where(t => typeof(INancyModule).IsAssignableFrom(t)).OrderBy(t => t.FullName, StringComparer.Ordinal).ToList();
            MetadataModuleTypes = types.Where(t => typeof(IMetadataModule).IsAssignableFrom(t)).OrderBy(t => t.FullName, StringComparer.Ordinal).ToList();
            ApplicationStartupTypes = types.Where(t => typeof(IApplicationStartup).IsAssignableFrom(t)).OrderBy(t => t.FullName, StringComparer.Ordinal).ToList();

            ApplicationContainer = GetApplicationContainer();
            _applicationPipelines = new Pipelines();

            ApplicationStartup(ApplicationContainer, _applicationPipelines);
            BuildRouteCache();
        }

        public INancyEngine GetEngine()
        {
            // Nancy's GetEngine throws an InvalidOperationException when Initialise has not been
            // called, but this stub initialises on demand instead; the _initialised flag turns any
            // later call into a no-op.
            Initialise();
            return this;
        }

        protected virtual void ConfigureConventions(NancyConventions nancyConventions)
        {
        }

        /// <summary>The container modules and startup tasks are resolved from.</summary>
        protected abstract TContainer GetApplicationContainer();

        /// <summary>Runs the IApplicationStartup tasks found in the application.</summary>
        protected virtual void ApplicationStartup(TContainer container, IPipelines pipelines)
        {
            var scope = CreateRequestContainer(container, null);
            try
            {
                foreach (var type in ApplicationStartupTypes)
                {
                    ((IApplicationStartup)Resolve(scope, type)).Initialize(pipelines);
                }
            }
            finally
            {
                (scope as IDisposable)?.Dispose();
            }
        }

        /// <summary>Runs for each request, with that request's container and a copy of the
        /// application pipelines that hooks may be added to.</summary>
        protected virtual void RequestStartup(TContainer container, IPipelines pipelines, NancyContext context)
        {
        }

        /// <summary>A child container for one request (context is null while starting up) in
        /// which the module, metadata module and startup types and the Nancy services
        /// (IRouteCacheProvider, IRootPathProvider, the context) can be resolved.</summary>
        protected abstract TContainer CreateRequestContainer(TContainer parent, NancyContext context);

        protected abstract object Resolve(TContainer container, Type type);

        public virtual void Dispose()
        {
        }

        private List<Type> ScanTypes()
        {
            var nancyName = typeof(INancyModule).Assembly.GetName().Name;
            var seen = new Dictionary<string, Assembly>(StringComparer.OrdinalIgnoreCase);
            var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies().Concat(new[] { GetType().Assembly }));
            while (queue.Count > 0)
            {
                var assembly = queue.Dequeue();
                if (assembly.IsDynamic || seen.ContainsKey(assembly.FullName))
                {
                    continue;
                }
                var references = assembly.GetReferencedAssemblies();
                if (assembly.GetName().Name != nancyName && references.All(r => r.Name != nancyName))
                {
                    continue;
                }
                seen[assembly.FullName] = assembly;
                foreach (var reference in references)
                {
                    try
                    {
                        queue.Enqueue(Assembly.Load(reference));
                    }
                    catch (Exception)
                    {
                        // An assembly that cannot be loaded holds no module we can use.
                    }
                }
            }

            var types = new List<Type>();
            foreach (var assembly in seen.Values)
            {
                Type[] assemblyTypes;
                try
                {
                    assemblyTypes = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    assemblyTypes = e.Types.Where(t => t != null).ToArray();
                }
                types.AddRange(assemblyTypes.Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters));
            }
            return types;
        }

        private void BuildRouteCache()
        {
            var cache = new RouteCache();
            var scope = CreateRequestContainer(ApplicationContainer, null);
            try
            {
                var metadataModules = MetadataModuleTypes.ToDictionary(t => t, t => (IMetadataModule)Resolve(scope, t));
                foreach (var moduleType in ModuleTypes)
                {
                    var module = (INancyModule)Resolve(scope, moduleType);
                    var metadataModule = FindMetadataModule(moduleType, metadataModules);
                    var routes = new List<Tuple<int, RouteDescription>>();
                    var index = 0;
                    foreach (var route in module.Routes)
                    {
                        var description = route.Description;
                        var metadata = metadataModule?.GetMetadata(description);
                        if (metadata != null)
                        {
                            description.Metadata.Raw[metadataModule.MetadataType] = metadata;
                        }
                        routes.Add(Tuple.Create(index, description));
                        _resolver.Add(moduleType, index, description);
                        index++;
                    }
                    cache[moduleType] = routes;
                }
            }
            finally
            {
                (scope as IDisposable)?.Dispose();
            }
            _routeCache = cache;
        }

        /// <summary>For module "XModule" in namespace N: "XMetadataModule" in N, N.Metadata, or a
        /// sibling namespace named Metadata.</summary>
        private static IMetadataModule FindMetadataModule(Type moduleType, IDictionary<Type, IMetadataModule> metadataModules)
        {
            var name = moduleType.Name;
            var baseName = name.EndsWith("Module") ? name.Substring(0, name.Length - "Module".Length) : name;
            var wanted = baseName + "MetadataModule";
            var ns = moduleType.Namespace ?? string.Empty;
            var lastDot = ns.LastIndexOf('.');
            var candidates = new[]
            {
                ns,
                ns + ".Metadata",
                (lastDot >= 0 ? ns.Substring(0, lastDot) + "." : string.Empty) + "Metadata",
            };
            foreach (var candidate in candidates)
            {
                var match = metadataModules.FirstOrDefault(m => m.Key.Name == wanted && (m.Key.Namespace ?? string.Empty) == candidate);
                if (match.Value != null)
                {
                    return match.Value;
                }
            }
            return null;
        }

        NancyContext INancyEngine.HandleRequest(Request request, Action<NancyContext> preRequest)
        {
            var context = new NancyContext { Request = request };
            preRequest?.Invoke(context);

            var pipelines = new Pipelines(_applicationPipelines);
            TContainer requestContainer = null;
            try
            {
                requestContainer = CreateRequestContainer(ApplicationContainer, context);
                if (requestContainer is IDisposable disposable)
                {
                    context.Disposables.Add(disposable);
                }
                RequestStartup(requestContainer, pipelines, context);

                context.Response = ServeStaticContent(context);
                if (context.Response == null)
                {
                    context.Response = pipelines.BeforeRequest.Invoke(context) ?? Dispatch(context, requestContainer);
                    pipelines.AfterRequest.Invoke(context);
                }
            }
            catch (Exception exception)
            {
                context.Response = HandleError(pipelines, context, exception);
            }
            return context;
        }

        private Response ServeStaticContent(NancyContext context)
        {
            var root = DefaultRootPathProvider.CurrentRootPath;
            foreach (var convention in Conventions.StaticContentsConventions)
            {
                var response = convention(context, root);
                if (response != null)
                {
                    return response;
                }
            }
            return null;
        }

        private Response Dispatch(NancyContext context, TContainer requestContainer)
        {
            var match = _resolver.Resolve(context.Request.Method, context.Request.Path, out var methodNotAllowed);
            if (match == null)
            {
                return methodNotAllowed ? HttpStatusCode.MethodNotAllowed : HttpStatusCode.NotFound;
            }

            var module = (INancyModule)Resolve(requestContainer, match.Entry.ModuleType);
            module.Context = context;
            var route = module.Routes.ElementAt(match.Entry.Index);
            context.ResolvedRoute = route;
            context.Parameters = match.Parameters;

            var response = module.Before.Invoke(context);
            if (response == null)
            {
                object result = route.Invoke(match.Parameters);
                response = ToResponse(result, context);
                context.Response = response;
                module.After.Invoke(context);
                response = context.Response;
            }
            return response;
        }

        private Response HandleError(IPipelines pipelines, NancyContext context, Exception exception)
        {
            object result = pipelines.OnError.Invoke(context, exception);
            if (result != null)
            {
                try
                {
                    return ToResponse(result, context);
                }
                catch (Exception inner)
                {
                    exception = inner;
                }
            }

            var text = "<html><body><h1>500 - Internal Server Error</h1><p>" + WebUtility.HtmlEncode(exception.Message) + "</p>" +
                       (StaticConfiguration.DisableErrorTraces ? string.Empty : "<pre>" + WebUtility.HtmlEncode(exception.ToString()) + "</pre>") +
                       "</body></html>";
            return new Response { StatusCode = HttpStatusCode.InternalServerError, ContentType = "text/html", Contents = s => Write(s, text) };
        }

        /// <summary>Response as it is; Negotiator rendered; status code, string (HTML) and any
        /// other model (JSON) converted.</summary>
        private Response ToResponse(object result, NancyContext context)
        {
            switch (result)
            {
                case null:
                    return new Response();
                case Response response:
                    return response;
                case Negotiator negotiator:
                    return Negotiate(negotiator, context);
                case HttpStatusCode statusCode:
                    return statusCode;
                case string text:
                    return text;
                default:
                    // Any other model always becomes JSON here, whereas Nancy negotiates such a
                    // result against the request's Accept header through its response processors,
                    // which may yield a view, XML or JSON.
                    return new JsonResponse(result, new DefaultJsonSerializer());
            }
        }

        private Response Negotiate(Negotiator negotiator, NancyContext context)
        {
            var negotiation = negotiator.NegotiationContext;
            Response response;
            // The Accept header is not consulted in this stub: a set view name always renders
            // HTML, and otherwise the model becomes JSON. Nancy picks the media type from Accept
            // instead, so a JSON client of a view route gets HTML here.
            if (!string.IsNullOrEmpty(negotiation.ViewName))
            {
                var locationContext = new ViewLocationContext { Context = context, ModulePath = negotiation.ModulePath, ModuleName = negotiation.ModuleName };
                var file = SimpleViewRenderer.Locate(negotiation.ViewName, negotiation.DefaultModel, locationContext, Conventions, DefaultRootPathProvider.CurrentRootPath);
                var html = SimpleViewRenderer.Render(File.ReadAllText(file), negotiation.DefaultModel, context);
                response = new Response { ContentType = "text/html", Contents = s => Write(s, html) };
            }
            else if (negotiation.DefaultModel != null)
            {
                response = new JsonResponse(negotiation.DefaultModel, new DefaultJsonSerializer());
            }
            else
            {
                response = new Response();
            }

            if (negotiation.StatusCode.HasValue)
            {
                response.StatusCode = negotiation.StatusCode.Value;
            }
            foreach (var header in negotiation.Headers)
            {
                response.WithHeader(header.Item1, header.Item2);
            }
            return response;
        }

        private static void Write(Stream stream, string text)
        {
            var bytes = new UTF8Encoding(false).GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
