/*
 * Checks how the resource usage tree report factory turns a nested DTO of usage nodes into report
 * rows under two option settings. The same DTO and information factory feed two Create calls:
 * first with the options as built, then after assignments and the usage path are switched on. The
 * assertions compare the flattened list from the first call with the tree from the second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Reports.ResourceUsageReport;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ResourceUsage;
using Calretec.ExpertEstimation.Security;
using Xunit;

namespace Calretec.ExpertEstimation.Modules.Reports.Tests
{
    public class ResourceUsageTreeReportModelFactoryTests
    {
        [Fact]
        public void WithoutTheUsagePathOnlyUsageLocationsAreListedByTheirFullPath()
        {
            // Three levels deep. Only the leaf Excavate has a usage, and Backfill has only an
            // assignment. The two upper nodes carry neither flag, so they appear only as path
            // rows.
            var dto = new ResourceUsageTreeReportDto
            {
                ResourceUsages = new List<ResourceUsageReportNodeDto>
                {
                    new ResourceUsageReportNodeDto
                    {
                        Name = "Labour",
                        ChildNodes =
                        {
                            new ResourceUsageReportNodeDto
                            {
                                Name = "Earthworks",
                                ChildNodes =
                                {
                                    new ResourceUsageReportNodeDto { Name = "Excavate", NodeQuantity = 4m, HasUsage = true },
                                    new ResourceUsageReportNodeDto { Name = "Backfill", HasAssignment = true }
                                }
                            }
                        }
                    }
                }
            };
            // The fake answers only the ProjectName getter with a name and every other member with
            // null, so the report information model gets a project name without a real project.
            var project = Fake.Of<ICurrentProjectInformationProvider>(i => i.Method.Name == "get_ProjectName" ? "Harbour Bridge" : null);
            var informationFactory = new ReportInformationModelFactory(() => new DateTimeOffset(2026, 12, 13, 9, 0, 0, TimeSpan.Zero), project, Fake.UserSettings());
            // The first assertion relies on these options starting with assignments and the usage
            // path both off.
            var options = new ResourceUsageTreeReportOptionsViewModel(Fake.Of<IClientEventBroker>(), Fake.Of<ISecurityProvider>(), Fake.PreferenceStore(), () => null);

            var flat = new ResourceUsageTreeReportModelFactory(informationFactory).Create(dto, options).ReportedResources.ToArray();

            // The assignment only counts once assignments are shown; the path rows are left out.
            Assert.Equal(new[] { "Labour - Earthworks - Excavate" }, flat.Select(r => r.Name));

            options.ShowResourceAssignments = true;
            options.ShowUsagePath = true;
            var tree = new ResourceUsageTreeReportModelFactory(informationFactory).Create(dto, options).ReportedResources.ToArray();

            Assert.Equal(new[] { "Labour", "Earthworks", "Excavate", "Backfill" }, tree.Select(r => r.Name));
            // Backfill (index 3) sits under Earthworks (index 1), so in tree mode each row points
            // to its parent row through ParentId.
            Assert.Equal(tree[1].Id, tree[3].ParentId);
        }
    }
}
