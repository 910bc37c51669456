// Stand-in for the OWIN contract (global::Owin.IAppBuilder) and Microsoft.Owin.Extensions
// (UseStageMarker, PipelineStage): the application builder handed to a web app's start-up.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Owin
{
    public interface IAppBuilder
    {
        /// <summary>Host values; "System.Net.HttpListener" holds the listener before it starts.</summary>
        IDictionary<string, object> Properties { get; }

        /// <summary>Adds middleware: a Func&lt;AppFunc, AppFunc&gt; that wraps the next step, where
        /// AppFunc is Func&lt;IDictionary&lt;string, object&gt;, Task&gt;.</summary>
        IAppBuilder Use(object middleware, params object[] args);
    }
}

namespace Microsoft.Owin.Hosting
{
    using AppFunc = Func<IDictionary<string, object>, Task>;

    internal class AppBuilder : global::Owin.IAppBuilder
    {
        private readonly List<Func<AppFunc, AppFunc>> _middleware = new List<Func<AppFunc, AppFunc>>();

        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>(StringComparer.Ordinal);

        public global::Owin.IAppBuilder Use(object middleware, params object[] args)
        {
            if (!(middleware is Func<AppFunc, AppFunc> step))
            {
                throw new NotSupportedException("Middleware must be a Func<AppFunc, AppFunc>.");
            }
            _middleware.Add(step);
            return this;
        }

        /// <summary>The chain in the order added; past the last step the answer is 404.</summary>
        public AppFunc Build()
        {
            AppFunc app = env =>
            {
                env["owin.ResponseStatusCode"] = 404;
                return Task.FromResult(0);
            };
            foreach (var step in Enumerable.Reverse(_middleware))
            {
                app = step(app);
            }
            return app;
        }
    }
}

namespace Microsoft.Owin.Extensions
{
    public enum PipelineStage
    {
        Authenticate,
        PostAuthenticate,
        Authorize,
        PostAuthorize,
        ResolveCache,
        PostResolveCache,
        MapHandler,
        PostMapHandler,
        AcquireState,
        PostAcquireState,
        PreHandlerExecute,
    }

    public static class IntegratedPipelineExtensions
    {
        /// <summary>Stage markers place middleware in the IIS integrated pipeline; a self-hosted
        /// HttpListener has no such stages, so this changes nothing.</summary>
        public static global::Owin.IAppBuilder UseStageMarker(this global::Owin.IAppBuilder app, PipelineStage stage)
        {
            return app;
        }
    }
}
