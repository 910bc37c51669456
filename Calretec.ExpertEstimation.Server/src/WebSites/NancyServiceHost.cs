/*
 * Starts and stops an OWIN self-hosted web app that serves the Nancy site through
 * NancyBootstrapper, with Integrated Windows Authentication set on the underlying HttpListener. A
 * Nancy.FeatureToggle setting, true by default, can disable the host. When it is disabled, Start
 * returns null and Dispose does nothing.
 */
using Microsoft.Owin.Extensions;
using Microsoft.Owin.Hosting;
using Nancy.Owin;
using Owin;
using Serilog;
using System;
using System.Net;
using global::Autofac;

namespace Calretec.ExpertEstimation.Server.WebSites
{
    public class NancyServiceHost : IDisposable
    {
        private static readonly bool _enableNancy;
        private readonly IDisposable _webApp;


        static NancyServiceHost()
        {
            // The setting is read once, in the static constructor, so a change takes effect only
            // after the process restarts.
            _enableNancy = ApplicationConfigurationHelper.GetValueOrDefault("Nancy.FeatureToggle", true);
        }

        private NancyServiceHost(IDisposable webApp)
        {
            _webApp = webApp;
        }

        public static NancyServiceHost Start(IContainer container)
        {
            if (!_enableNancy)
            {
                Log.Warning("Nancy host has been disabled and will not run.");
                // Callers get null here and must not assume a host instance.
                return null;
            }

            Log.Information("Nancy host starting...");

            var startOptions = new StartOptions();
            // The HTTPS URL is bound only when a security certificate is enabled; the HTTP URL is
            // always bound.
            startOptions.Urls.Add(WebServerConfiguration.BaseWebUrl);
            if (WebServerConfiguration.SecurityCertificateEnabled)
            {
                startOptions.Urls.Add(WebServerConfiguration.BaseHttpsWebUrl);
            }

            var webApp = WebApp.Start(startOptions, app =>
            {
                ((HttpListener)app.Properties["System.Net.HttpListener"]).AuthenticationSchemes =
                    AuthenticationSchemes.IntegratedWindowsAuthentication;

                var bootstrapper = new NancyBootstrapper();
                app.UseNancy(new NancyOptions { Bootstrapper = bootstrapper });
                app.UseStageMarker(PipelineStage.MapHandler);
            });
            return new NancyServiceHost(webApp);
        }

        public void Dispose()
        {
            if (!_enableNancy)
            {
                return;
            }

            _webApp?.Dispose();
            Log.Information("Nancy host stopped.");
        }
    }
}
