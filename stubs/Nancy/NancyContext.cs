// Stand-in for Nancy 1.x: Nancy.NancyContext (one request's state), Nancy.Security.IUserIdentity
// and Nancy.IRootPathProvider / DefaultRootPathProvider.
using System;
using System.Collections.Generic;
using Nancy.Routing;
using Nancy.Security;

namespace Nancy
{
    public class NancyContext : IDisposable
    {
        public NancyContext()
        {
            Items = new Dictionary<string, object>();
            Parameters = new DynamicDictionary();
        }

        public Request Request { get; set; }

        public Response Response { get; set; }

        /// <summary>Set by hooks that authenticate the caller; null for an anonymous request.</summary>
        public IUserIdentity CurrentUser { get; set; }

        /// <summary>Values hooks and modules hand to each other for this request.</summary>
        public IDictionary<string, object> Items { get; }

        /// <summary>The captures of the matched route.</summary>
        public dynamic Parameters { get; set; }

        /// <summary>The route chosen for this request; null before routing or when none matched.</summary>
        public Route ResolvedRoute { get; set; }

        internal List<IDisposable> Disposables { get; } = new List<IDisposable>();

        public void Dispose()
        {
            foreach (var disposable in Disposables)
            {
                disposable.Dispose();
            }
            Disposables.Clear();
            Response?.Dispose();
        }
    }

    public interface IRootPathProvider
    {
        string GetRootPath();
    }

    /// <summary>The root path is the folder the application's files were loaded from.</summary>
    public class DefaultRootPathProvider : IRootPathProvider
    {
        internal static string CurrentRootPath { get; set; } = AppDomain.CurrentDomain.BaseDirectory;

        public string GetRootPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}

namespace Nancy.Security
{
    public interface IUserIdentity
    {
        string UserName { get; }

        IEnumerable<string> Claims { get; }
    }
}
