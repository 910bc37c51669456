using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Linq;
using Autofac;
using Autofac.Builder;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.ViewModels.Matrices;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets;
using Calretec.ExpertEstimation.Client.Views.Matrices;
using Calretec.ExpertEstimation.Client.Views.Spreadsheets;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Matrices;
using Calretec.ExpertEstimation.WebServices.ProjectAttachments;
using OfficeOpenXml;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The ribbon's Copy on screens whose view answers with its grid's cells, in the client as it
    /// joins itself (ClientShell), each screen opened as its ribbon button opens it.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class ViewCopyTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public ViewCopyTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// Home › Matrices on a project with two matrices, the second focused: Copy puts its
        /// cells, its name among them, on the clipboard.
        /// </summary>
        [Fact]
        public void CopyOnMatricesPutsTheFocusedMatrixsCellsOnTheClipboard()
        {
            using var client = new ClientShell(_fixture);
            var clipboard = new ClipboardContextTests.MemoryClipboard();
            IoC.Container.ComponentRegistry.Register(RegistrationBuilder.CreateRegistration(RegistrationBuilder.ForDelegate((_, _) => clipboard).As<IClipboardManager>()));
            client.OpenNewProject(() =>
            {
                IoC.Container.Resolve<IMatricesCommandService>().AddMatrix(new AddMatrixRequest());
                IoC.Container.Resolve<IMatricesCommandService>().AddMatrix(new AddMatrixRequest());
            });
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(MatricesViewModel)));
            var tab = client.Shell.ActiveItem.ActiveItem;
            var screen = (MatricesViewModel)tab.ChildViewModel;
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady && screen.Items.Count == 2, 30000));
            var view = Show<MatricesView>(screen, "ItemsGrid", "Matrices", "MatricesView.xaml");
            var grid = view.Grid;
            grid.ItemsSource = screen.Items;

            screen.FocusedItem = screen.Items[1];
            // As the grid's CurrentItem binding follows it: the focused row is the grid's selected row.
            grid.CurrentItem = screen.FocusedItem;
            grid.SelectedItems.Add(screen.FocusedItem);
            var copy = tab.Categories.SelectMany(c => c.Pages).SelectMany(p => p.Groups).SelectMany(g => g.Items)
                .Single(i => i.Action is ViewModels.Matrices.Actions.CopyAction).Command;
            Assert.True(SpinWait.SpinUntil(() => copy.CanExecute(null), 30000));
            copy.Execute(null);

            Assert.Contains(screen.Items[1].MatrixName, clipboard.GetDataOfTypeString("UnicodeText") ?? "");
            GC.KeepAlive(view);
        }

        /// <summary>
        /// Home › Spreadsheets with one spreadsheet, selected: Copy leaves the grid's copy of its
        /// row on the clipboard (the view copies through its grid and gives no format).
        /// </summary>
        [Fact]
        public void CopyOnSpreadsheetsLeavesTheGridsCopyOnTheClipboard()
        {
            using var client = new ClientShell(_fixture);
            client.OpenNewProject(() =>
            {
                using var package = new ExcelPackage();
                package.Workbook.Worksheets.Add("Rates").Cells["B2"].Value = 42.75m;
                IoC.Container.Resolve<IProjectAttachmentCommandService>().AddSpreadsheet(new UploadSpreadsheetRequest { Filename = "rates.xlsx", ByteArray = package.GetAsByteArray() });
            });
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(SpreadsheetsViewModel)));
            var tab = client.Shell.ActiveItem.ActiveItem;
            var screen = (SpreadsheetsViewModel)tab.ChildViewModel;
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady && screen.Items.Count == 1, 30000));
            var view = Show<SpreadsheetsView>(screen, "Items", "Spreadsheets", "SpreadsheetsView.xaml");
            view.Grid.ItemsSource = screen.Items;
            view.Grid.SelectedItems.Add(screen.Items[0]);
            var copy = tab.Categories.SelectMany(c => c.Pages).SelectMany(p => p.Groups).SelectMany(g => g.Items)
                .Single(i => i.Action is ViewModels.Spreadsheets.Actions.CopyAction).Command;
            Assert.True(SpinWait.SpinUntil(() => copy.CanExecute(null), 30000));

            copy.Execute(null);

            var copied = IoC.Container.Resolve<IClipboardManager>().GetCurrentClipboardContents().GetDataOfTypeString("UnicodeText");
            Assert.StartsWith(screen.Items[0].SpreadsheetName + "\t", copied ?? "");
            GC.KeepAlive(view);
        }

        /// <summary>
        /// The screen's own view (Mono can't load its XAML, so it comes without it, with its grid
        /// and the grid's columns as the XAML has them), resolved as Caliburn shows the screen: in
        /// the scope the workspace left for it (under Mono the screen stands for its view), where
        /// the container subscribes it, and bound to the screen, which gives it its lock scope
        /// once loaded (WPF's Loaded).
        /// </summary>
        internal static InBroker Show<TView>(ViewModel screen, string gridName, params string[] xaml)
        {
            var view = FormatterServices.GetUninitializedObject(typeof(TView));
            var field = typeof(TView).GetField(gridName, BindingFlags.NonPublic | BindingFlags.Instance);
            var grid = (GridControl)Activator.CreateInstance(field.FieldType);
            field.SetValue(view, grid);
            foreach (var column in XDocument.Load(OverheadScheduleEditingTests.InRepository(new[] { "Calretec.ExpertEstimation.Client", "src", "Views" }.Concat(xaml).ToArray()))
                         .Descendants().Select(e => (string)e.Attribute("FieldName")).Where(f => f != null))
            {
                grid.Columns.Add(new GridColumn { FieldName = column, VisibleIndex = grid.Columns.Count });
            }

            Assert.True(((ConcurrentDictionary<Type, ILifetimeScope>)typeof(AppBootstrapper).GetField("_lifetimeScopes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))
                .TryRemove(screen.GetType(), out var screenScope));
            var subscribed = new InBroker(view, grid);
            screenScope.Resolve<IClientEventBrokerSubscriptionTracker>().SubscribeAndTrack(screenScope, subscribed);
            ((IViewAware)screen).AttachView(view);
            typeof(ViewAware).GetMethod("OnViewLoaded", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, new[] { view });
            return subscribed;
        }

        /// <summary>
        /// The view as the broker holds it: Mono's DependencyObject can't be hashed (its
        /// GetHashCode throws), so the broker can't keep the view itself; this hands the view the
        /// copy request as the broker would, under the view's own lock scope.
        /// </summary>
        internal sealed class InBroker : IHaveLockScope, IHandle<CopySelectedCellsToClipboardClientRequest>
        {
            private readonly object _view;

            public InBroker(object view, GridControl grid)
            {
                _view = view;
                Grid = grid;
            }

            public GridControl Grid { get; }

            public Guid LockScope => (_view as IHaveLockScope)?.LockScope ?? Guid.Empty;

            public void SetLockScope(Guid lockScope) => (_view as IHaveLockScope)?.SetLockScope(lockScope);

            public void Handle(CopySelectedCellsToClipboardClientRequest message) => (_view as IHandle<CopySelectedCellsToClipboardClientRequest>)?.Handle(message);
        }
    }
}
