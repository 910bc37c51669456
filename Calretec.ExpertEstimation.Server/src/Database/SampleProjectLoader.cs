/*
 * Seeds an empty server with sample projects bundled as embedded .ee4 resources. Run asks the
 * project schedule query service for project ids and stops if any exist. Otherwise,
 * GetSampleProjects picks resources whose names contain SampleProjects, end in .ee4 and have a
 * short name on the approved list. Load migrates each picked project to the current export schema,
 * imports it and commits it in its own lifetime scope. Start wraps Run in
 * ServerTaskHelpers.RunAndCatchExceptions, and Run logs failures and rethrows them.
 */
using Autofac;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.ImportExport;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Utils;
using Serilog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Calretec.ExpertEstimation.Server.WindowsService;

namespace Calretec.ExpertEstimation.Server.Database
{
    public class SampleProjectLoader : Domain.Interfaces.IStartWhenAppStarts
    {
        /// <summary>
        /// A resource is loaded only if its short name matches an entry here exactly and
        /// case-sensitively. For example, a resource ending ".SampleProjects.WilsonCreek.ee4"
        /// yields WilsonCreek and passes.
        /// </summary>
        private static readonly string[] _releaseApprovedSampleProjects = new[]
        {
            "WilsonCreek"
        };

        public class SampleProject
        {
            public string Name { get; set; }
            public byte[] Data { get; set; }
        }

        public StartOrder Order => StartOrder.DatabaseScanAfter;

        public void Start()
        {
            ServerTaskHelpers.RunAndCatchExceptions(Run);
        }

        public void Run()
        {
            try
            {
                using var scope = IoC.Container.BeginLifetimeScope();
                var projectScheduleQueryService = scope.Resolve<IProjectScheduleQueryDomainService>();
                var projectIds = projectScheduleQueryService.GetAllProjectIds();
                // The loader runs only when no project exists at all, so even one existing project
                // suppresses every sample.
                if (projectIds.Any())
                {
                    Log.Information("Projects exist, sample projects will not be loaded.");
                    return;
                }

                var sampleProjectProvider = GetSampleProjects();

                Log.Information("Loading sample projects...");

                foreach (var defaultProfile in sampleProjectProvider)
                {
                    Load(defaultProfile);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "An Exception was thrown while Loading Sample Projects.");
                throw;
            }
        }

        /// <summary>
        /// Select is deferred, so each resource is read only when the sequence is enumerated, and
        /// again on every further enumeration. The .ee4 suffix check ignores case.
        /// </summary>
        public static IEnumerable<SampleProject> GetSampleProjects()
        {
            var currentAssembly = typeof(SampleProjectLoader).Assembly;
            return currentAssembly.GetManifestResourceNames()
                .Where(r => r.Contains("SampleProjects") && r.EndsWith(".ee4", StringComparison.InvariantCultureIgnoreCase) && _releaseApprovedSampleProjects.Contains(GetShortName(r)))
                .Select(r => new SampleProject { Name = r, Data = GetResource(r)});
        }

        /// <summary>
        /// Each sample project gets its own scope and commit. An exception in one propagates out of
        /// Run's loop, but projects committed before it stay stored.
        /// </summary>
        private void Load(SampleProject sampleProject)
        {
            Log.Information("Loading sample project '{SampleProjectName}'...", GetShortName(sampleProject.Name));

            using var scope = IoC.Container.BeginLifetimeScope();
            var unitOfWork = scope.Resolve<IUnitOfWork>();
            var migrationDomainService = scope.Resolve<IExportModelMigrationDomainService>();
            var importExportService = scope.Resolve<IImportExportDomainService>();

            // A null result skips only this project, with a warning, and the loop moves on to the
            // next one.
            var export = migrationDomainService.MigrateToCurrentVersion(new[] { sampleProject.Data });
            if (export == null)
            {
                Log.Warning("Failed to migrate sample project '{SampleProjectName}' to latest schema version.", sampleProject.Name);
                return;
            }

            importExportService.Import(export, null, new List<string>());
            unitOfWork.Commit();
        }

        /// <summary>
        /// The short name is the run of letters between a dot and ".ee4", matched
        /// case-insensitively. A name containing digits or other characters fails to match and
        /// yields an empty string. An empty string is not on the approved list, so such a resource
        /// is never loaded.
        /// </summary>
        private static string GetShortName(string resourceName)
        {
            return Regex.Match(resourceName, @"\.([A-Za-z]+)\.ee4", RegexOptions.IgnoreCase).Groups[1].Value;
        }

        /// <summary>
        /// Reads a whole embedded resource into a byte array. If no resource has that name, the
        /// stream is null and CopyTo throws.
        /// </summary>
        private static byte[] GetResource(string resourceName)
        {
            Stream resource = null;
            try
            {
                resource = typeof(SampleProjectLoader).Assembly.GetManifestResourceStream(resourceName);
                using (var memoryStream = new MemoryStream())
                {
                    var source = resource;
                    resource = null;
                    source.CopyTo(memoryStream);
                    return memoryStream.ToArray();
                }
            }
            finally
            {
                resource?.Dispose();
            }
        }
    }
}
