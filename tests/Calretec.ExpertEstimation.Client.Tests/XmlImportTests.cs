/*
 * Drives the Import XML File page of File › New end to end in a client shell connected to the
 * shared server fixture, then checks the outcome through the server's query services. The test
 * writes two small project XML files to a new temp folder, picks them and a newly created folder
 * on the page, runs the page's Create coroutine and waits for it to finish. The shell, the IoC
 * container and the fixture's server are shared state, and the queries after creation read back
 * what the client now has open. The steps run in a fixed order: licence, folder, page setup, then
 * Create.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Autofac;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Query;
using Calretec.ExpertEstimation.Dtos.Resources.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// File › New › Import XML File (Unit Cost edition) against a server copy.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class XmlImportTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// The [Collection] attribute places this class in the ServerFixture collection, so xUnit
        /// runs it one after another with the other classes of that collection instead of in
        /// parallel on the same server.
        /// </summary>
        private readonly ServerFixture _fixture;

        public XmlImportTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// A direct and an overhead cost file chosen on the page in the client (ClientShell), with a
        /// folder, and the page's Create: the new project on the server is in that folder, opened,
        /// and holds both files' items and resources; the "RO" item is rate only.
        /// </summary>
        [Fact]
        public void CreateOnTheImportXmlFilePageImportsBothFilesIntoTheChosenFolder()
        {
            // The using declaration disposes the shell when the test method ends, whether it
            // passes or fails.
            using var client = new ClientShell(_fixture);
            TakeOffAndLayoutTests.LicensedFor(Editions.UnitCost);
            // Stays Guid.Empty until the callback passed to OpenNewProject creates the "Tenders"
            // folder and stores its id; the Folders lookup further down relies on it being set.
            var folder = Guid.Empty;
            client.OpenNewProject(() => folder = IoC.Container.Resolve<IProjectManagementCommandService>()
                .CreateNewFolder(new CreateNewFolderRequest { FolderName = "Tenders" }).ProjectFolderId);
            // The "N" format gives 32 hex digits with no hyphens, so the later Single lookup by
            // name finds only this run's project, even on a server that already holds earlier
            // runs.
            var name = "Harbour " + Guid.NewGuid().ToString("N");
            // A fresh directory for each run, so files from another run cannot be picked up.
            var directory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ee-xml-" + Guid.NewGuid().ToString("N"))).FullName;
            // Builds a minimal project document: tender_data with the shared project name and GBP,
            // empty currencies and groups, and the given items and resources. Both files carry the
            // same project_name.
            string Write(string file, string items, string resources)
            {
                var path = Path.Combine(directory, file);
                File.WriteAllText(path, $"<project><tender_data project_name=\"{name}\" iso_currency_code=\"GBP\"><file creation_date=\"2026-12-01\" creation_by=\"ann\" />" +
                                        $"<currencies /></tender_data><items>{items}</items><groups /><resources>{resources}</resources></project>");
                return path;
            }

            // The direct file has item 1.1, whose makeup uses 2 of the resource Digger, and item
            // 1.2 of type "RO", which the final assertions expect back as RateOnly.
            var direct = Write("Direct.xml",
                "<item schedule=\"D\" type=\"\" sequence=\"1\" itemnum=\"1.1\" description=\"Excavate\" unit=\"m3\" quantity=\"10\"><makeup><row name=\"Digger\" quantity=\"2\" comment=\"Dig\" /></makeup></item>" +
                "<item schedule=\"D\" type=\"RO\" sequence=\"2\" itemnum=\"1.2\" description=\"Rock rate\" unit=\"m3\" quantity=\"1\" />",
                "<resource name=\"Digger\" type=\"P\" description=\"Digger\" baserate=\"40\" iso_currency_code=\"GBP\" plugged=\"Y\" unit=\"hr\" />");
            // The overhead file (schedule "O") has one item, A, which uses 1 Cabin.
            var overhead = Write("Overhead.xml",
                "<item schedule=\"O\" type=\"\" sequence=\"1\" itemnum=\"A\" description=\"Site office\" unit=\"wk\" quantity=\"4\"><makeup><row name=\"Cabin\" quantity=\"1\" /></makeup></item>",
                "<resource name=\"Cabin\" type=\"O\" description=\"Cabin\" baserate=\"100\" iso_currency_code=\"GBP\" plugged=\"Y\" unit=\"wk\" />");
            // Publishing a view request through the broker opens File › New, and the screen is
            // then found two levels down in the shell's active item.
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(NewProjectViewModel)));
            var screen = Assert.IsType<NewProjectViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            // Waits up to 30 seconds for the screen to report it is ready before its selection is
            // changed.
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady, 30000), "File › New not ready");
            // Selects by the description shown in the list; Single throws if there is no such
            // entry or more than one.
            screen.ViewSelection = (NewProjectViewSelection)screen.NewProjectViewSelections.Single(s => s.Description == "Import XML File").Value;
            var page = Assert.IsType<CreateProjectFromXmlImportViewModel>(screen.SelectedViewModel);
            // By Caliburn.Micro's naming convention, x:Name ties a control to the view model
            // member of the same name, so this checks that the view's x:Name set contains the two
            // path properties, Folders and Create.
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            var view = XDocument.Load(OverheadScheduleEditingTests.InRepository("Calretec.ExpertEstimation.Client", "src", "Views", "File", "Projects", "Create", "CreateProjectFromXmlImportView.xaml"));
            Assert.Subset(view.Descendants().Select(e => (string)e.Attribute(x + "Name")).ToHashSet(),
                new[] { nameof(page.ImportCatsDirectCostFilePath), nameof(page.ImportCatsOverheadCostFilePath), nameof(page.Folders), nameof(page.Create) }.ToHashSet());
            page.ImportCatsDirectCostFilePath = direct;
            page.ImportCatsOverheadCostFilePath = overhead;
            // Selects by the id stored earlier, which assumes the page's folder list already
            // includes the new folder.
            page.SelectedFolder = page.Folders.Single(f => f.Id == folder);

            // Waits up to 10 seconds for Create to become enabled after the paths and folder are
            // set.
            Assert.True(SpinWait.SpinUntil(() => page.CanCreate, 10000));
            ResultCompletionEventArgs created = null;
            // Create yields its steps one at a time; each step has its properties injected from
            // the container before Caliburn's Coroutine runs it, and the completion callback
            // records the result.
            Coroutine.BeginExecute(page.Create().Select(step => IoC.Container.InjectProperties(step)).GetEnumerator(), null, (_, e) => created = e);

            // Waits up to two minutes; the failure message includes the coroutine's error and the
            // server's output.
            Assert.True(SpinWait.SpinUntil(() => created != null, 120000) && created.Error == null, created?.Error + _fixture.Server.Output);
            var project = IoC.Container.Resolve<IProjectsProvider>().GetProjects().Single(p => p.Name == name);
            Assert.Equal(folder, project.FolderId);
            // The imported project is also the one the client has opened.
            Assert.Equal(project.Id, IoC.Container.Resolve<ICurrentProject>().Id);
            // The requests are built empty, so these queries rely on answering for the project
            // that was just opened.
            var items = IoC.Container.Resolve<IDirectCostScheduleQueryService>().GetDirectCostSchedule(new GetDirectCostScheduleRequest()).DirectCostScheduleAggregate.Items;
            // Ordering by item number gives "1.1" before "1.2"; an empty type becomes Contributing
            // and "RO" becomes RateOnly.
            Assert.Equal(new[] { ("1.1", CostScheduleItemType.Contributing), ("1.2", CostScheduleItemType.RateOnly) },
                items.OrderBy(i => i.ItemNumber).Select(i => (i.ItemNumber, i.ItemType)));
            Assert.Equal("A", IoC.Container.Resolve<IOverheadCostScheduleQueryService>().GetOverheadCostSchedule(new GetOverheadCostScheduleRequest())
                .OverheadCostSchedule.Items.Single().ItemNumber);
            // Resources from both files land in one schedule, so the sorted names are Cabin then
            // Digger.
            Assert.Equal(new[] { "Cabin", "Digger" }, IoC.Container.Resolve<IResourceQueryService>().GetResourceSchedule(new GetResourceScheduleRequest())
                .ResourceSchedule.Resources.Select(r => r.Name).OrderBy(n => n));
        }
    }
}
