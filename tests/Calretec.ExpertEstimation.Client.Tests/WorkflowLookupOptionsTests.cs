using System.Reflection;
using System.Threading;
using Autofac;
using Calretec.ExpertEstimation.Client.ViewModels.File.Options;
using Calretec.ExpertEstimation.Client.Views.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls.LookupEditEx;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using DevExpress.Data.Filtering;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The File › Options › Workflow lookup options in the client as it joins itself (ClientShell),
    /// with its own settings provider.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class WorkflowLookupOptionsTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public WorkflowLookupOptionsTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// The lookups that Substitute Resource's and Update Resources' views declare (Mono can't
        /// load the views, so each is made as its view's field is typed) filter by the saved
        /// resource filter flags, and take the flags and the optimistic match saved later on the
        /// Workflow page.
        /// </summary>
        [Fact]
        public void AFilterFlagSavedOnTheWorkflowPageIsWhatTheSubstituteResourceLookupFiltersBy()
        {
            using var client = new ClientShell(_fixture);
            var settings = IoC.Container.Resolve<IUserSettingsProvider>();
            var stored = settings.GetSetting(s => s.Options);
            settings.StoreSetting(s => s.Options, new OptionsModel { WorkflowOptions = new WorkflowOptionsModel
            {
                ResourcesFilteredUsingFolderPath = false, ResourcesFilteredUsingUnit = false, ResourcesFilteredUsingCalculatedRate = false,
                ResourcesFilteredUsingDescription = false, ResourcesFilteredUsingSupplier = false, ResourcesFilteredUsingUserDefinedColumns = false
            } });
            try
            {
                client.OpenNewProject(() => { });
                BackstageTests.AsAUserTheServerKnows();
                var lookup = (ResourceLookupEditEx)Declared(typeof(SubstituteResourceView), "SubstituteResourceLookupEdit");
                var projects = (LookUpEditEx)Declared(typeof(UpdateResourcesView), "ProjectsComboBox");
                lookup.LookupEditStrategy.UpdateAutoSearchText("steel");
                Assert.Equal("Contains([Name], ?)", lookup.LookupEditStrategy.ItemsProvider.DisplayFilterCriteria?.ToString());

                var options = BackstageTests.OpenOptions(client, OptionsSection.Workflow);
                BackstageTests.Enter(options.SelectedViewModel, "ResourcesFilteredUsingDescription", true);
                BackstageTests.Enter(options.SelectedViewModel, "ResourcesFilteredUsingName", false);
                BackstageTests.Enter(options.SelectedViewModel, "OptimisticallySelectMatch", true);
                options.Save();

                lookup.LookupEditStrategy.UpdateAutoSearchText("steel");
                Assert.Equal("Contains([Description], ?)", lookup.LookupEditStrategy.ItemsProvider.DisplayFilterCriteria?.ToString());
                Assert.True(projects.OptimisticallySelectMatch);
            }
            finally
            {
                settings.StoreSetting(s => s.Options, stored);
            }
        }

        /// <summary>
        /// Text typed with an apostrophe is what the project and code lookups search their rows
        /// for: their filters take it as a parameter, as typed.
        /// </summary>
        [Fact]
        public void TextTypedWithAnApostropheIsWhatTheLookupsSearchFor()
        {
            using var client = new ClientShell(_fixture);
            var projects = (LookUpEditEx)Declared(typeof(UpdateResourcesView), "ProjectsComboBox");
            var codes = new CodeLookupEditEx();

            projects.LookupEditStrategy.UpdateAutoSearchText("O'Neill's");
            codes.LookupEditStrategy.UpdateAutoSearchText("O'Neill's");

            Assert.Equal("O'Neill's", ((ParsedCriteriaOperator)projects.LookupEditStrategy.ItemsProvider.DisplayFilterCriteria).Parameters[0]);
            Assert.Equal("O'Neill's", ((ParsedCriteriaOperator)codes.LookupEditStrategy.ItemsProvider.DisplayFilterCriteria).Parameters[0]);
        }

        private static object Declared(System.Type view, string name) =>
            System.Activator.CreateInstance(view.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).FieldType);
    }
}
