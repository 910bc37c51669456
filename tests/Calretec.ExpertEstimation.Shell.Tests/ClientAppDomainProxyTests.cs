/*
 * Checks that a ClientAppDomainProxy created inside a separate app domain launches the client's
 * entry point in that domain. The proxy calls back to a shell object that lives in the test's own
 * domain, and the shell records each call. RecordingShell derives from MarshalByRefObject, so the
 * client domain calls it through a proxy and its Calls list fills in the test domain.
 * TestClientEntryPoint throws when it runs in a domain with any other friendly name, so a launch
 * in the wrong domain fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Calretec.ExpertEstimation.Shell.Contracts;
using Calretec.ExpertEstimation.Shell.Core;
using Xunit;

namespace Calretec.ExpertEstimation.Shell.Tests
{
    public class ClientAppDomainProxyTests
    {
        [Fact]
        public void LaunchFindsTheClientEntryPointAndLaunchesItInTheClientAppDomain()
        {
            var shell = new RecordingShell();
            var projectId = Guid.NewGuid();
            var clientPath = typeof(TestClientEntryPoint).Assembly.Location;
            // The test assembly's folder is the base of the new domain, so that domain can load
            // this assembly and the proxy's.
            var setup = new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(clientPath) };
            // This friendly name is the one EnsureClientDomain demands.
            var appDomain = AppDomain.CreateDomain("ExpertEstimation", AppDomain.CurrentDomain.Evidence, setup);
            try
            {
                // The proxy object is created inside the new domain, not in the test's domain.
                var proxy = (ClientAppDomainProxy)appDomain.CreateInstanceAndUnwrap(
                    typeof(ClientAppDomainProxy).Assembly.FullName,
                    typeof(ClientAppDomainProxy).FullName);

                // A null project id leads to the Launch without a project, which calls
                // SelectServer; the second call passes an id and leads to SelectProject.
                proxy.LaunchExpertEstimation(shell, "Main", "net.tcp://localhost:5001", clientPath, null);
                proxy.LaunchExpertEstimation(shell, "Main", "net.tcp://localhost:5001", clientPath, projectId);
            }
            finally
            {
                // Unloaded in finally, so a failed launch does not leave the domain loaded.
                AppDomain.Unload(appDomain);
            }

            Assert.Equal(new[] { "SelectServer", "SelectProject net.tcp://localhost:5001 " + projectId }, shell.Calls);
        }
    }

    /// <summary>
    /// The shell side: records, in the test's own domain, what the client asked for.
    /// </summary>
    public sealed class RecordingShell : MarshalByRefObject, IExpertEstimationShell
    {
        /// <summary>
        /// Filled in call order by calls that cross the domain boundary.
        /// </summary>
        public List<string> Calls { get; } = new List<string>();

        public SelectionResult SelectServer()
        {
            Calls.Add("SelectServer");
            return new SelectionResult(true);
        }

        public SelectionResult SelectProject(string serverUri, Guid projectId)
        {
            Calls.Add("SelectProject " + serverUri + " " + projectId);
            return new SelectionResult(true);
        }
    }

    /// <summary>
    /// The one exported entry point of this "client" assembly. It refuses to run outside the
    /// client's domain and otherwise calls back into the shell.
    /// </summary>
    public sealed class TestClientEntryPoint : IExpertEstimationEntryPoint
    {
        public void Launch(IExpertEstimationShell shell, ServerDetails details)
        {
            EnsureClientDomain();
            shell.SelectServer();
        }

        public void Launch(IExpertEstimationShell shell, ServerDetails details, Guid projectId)
        {
            EnsureClientDomain();
            shell.SelectProject(details.Uri, projectId);
        }

        private static void EnsureClientDomain()
        {
            // A launch in any other domain throws, naming the domain it ran in.
            if (AppDomain.CurrentDomain.FriendlyName != "ExpertEstimation")
            {
                throw new InvalidOperationException("Launched in " + AppDomain.CurrentDomain.FriendlyName);
            }
        }
    }
}
