/*
 * Checks the spreadsheets properties pane end to end through SpreadsheetLinkItemLoader, whose four
 * data sources are interface proxies that each answer only the member the loader reads. One sheet
 * has the named cells Labour (12) and Plant (8). A global define, a resource base rate and a
 * managed define from the query service link to those cells, alongside a define pointing at a
 * missing cell and some unlinked data. A SelectionChangedClientMessage in the pane's scope selects
 * the sheet's row, and the test then checks which sheet ids were queried, the three items in order
 * and how many need a sync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.HelperServices.Spreadsheets;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectAttachments;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments.ManagedDefinesLinkedToSpreadsheetDtos;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    public class SpreadsheetLinkItemsTests
    {
        /// <summary>
        /// One generator is shared by every proxy in the file, because Castle caches generated
        /// proxy types per generator and reuse avoids building them again.
        /// </summary>
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        /// <summary>
        /// Builds a target-less interface proxy that hands each call to an Answers interceptor made
        /// from the function. The tests' functions switch on the invoked member's name (a property
        /// getter shows as get_Name) and give null for anything else.
        /// </summary>
        private static T Proxy<T>(Func<IInvocation, object> answer) where T : class =>
            Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(answer));

        /// <summary>
        /// Selecting a spreadsheet in the spreadsheets screen fills its properties pane with the
        /// global defines, resource rates and managed defines linked to the sheet's named cells,
        /// each with the cell's value; a link to a cell the sheet no longer has is left out.
        /// </summary>
        [Fact]
        public void PropertiesPaneListsTheElementsLinkedToTheSelectedSpreadsheetsNamedCells()
        {
            var sheetId = Guid.NewGuid();
            var dto = new ProjectAttachmentDto { Id = sheetId, AttachmentId = Guid.NewGuid(), Name = "Rates.xlsx" };
            dto.NamedCells.Add(new SpreadsheetDefineDto { Name = "Labour", Value = 12m });
            dto.NamedCells.Add(new SpreadsheetDefineDto { Name = "Plant", Value = 8m });
            // The sheet's Id is sheetId, which every link below refers to, and its name Rates.xlsx
            // becomes each item's SpreadsheetName.
            var sheet = new SpreadsheetDataModel(new ProjectAttachmentDataModel(dto));
            var attachments = Proxy<IProjectAttachmentsProvider>(i => i.Method.Name == "get_Spreadsheets" ? new[] { sheet } : null);

            // Three cases: LAB links to Labour and should appear, OLD links to a cell name the
            // sheet lacks and is dropped, and FREE has no spreadsheet so it is no link at all.
            var defines = new IGlobalDefineDataModel[]
            {
                new GlobalDefineDataModel { Name = "LAB", Value = 10m, SpreadsheetId = sheetId, SpreadsheetNamedReference = "Labour" },
                new GlobalDefineDataModel { Name = "OLD", Value = 3m, SpreadsheetId = sheetId, SpreadsheetNamedReference = "Removed" },
                new GlobalDefineDataModel { Name = "FREE", Value = 1m },
            };
            var globalDefines = Proxy<IGlobalDefinesProvider>(i => i.Method.Name == "get_Defines" ? defines : null);

            var excavator = new ResourceModel { Name = "Excavator", BaseRate = 8m };
            // Links Excavator's base rate to the Plant cell of sheetId; Sand gets no such link and
            // yields no item.
            excavator.SetBaseRateExcelCellIdentifier(new ExcelCellIdentifier(sheetId, "Rates", "Plant"));
            var resources = Proxy<IResourceProvider>(i => i.Method.Name == "GetLocalResources" ? new[] { excavator, new ResourceModel { Name = "Sand" } } : null);

            var itemId = Guid.NewGuid();
            var asked = new List<Guid>();
            var query = Proxy<IManagedDefineChecksQueryService>(i =>
            {
                asked.AddRange(((CheckSpreadsheetLinkedManagedDefinesRequest)i.Arguments[0]).SpreadsheetIds);
                var response = new SpreadsheetLinkedManagedDefinesResponse();
                response.DirectCostManagedDefines.Add(new DirectCostManagedDefineDto
                {
                    Id = itemId, CostEstimateId = Guid.NewGuid(), LineNumber = 4, ManagedDefineName = "HRS",
                    NamedCell = "Labour", SpreadsheetId = sheetId, ManagedDefineValue = 12m
                });
                return response;
            });

            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var scope = Guid.NewGuid();
            // The pane and the selection message share one scope, so the pane takes the message
            // below as its own selection.
            var pane = new SpreadsheetsPropertiesPaneViewModel(scope, broker,
                new SpreadsheetLinkItemLoader(attachments, globalDefines, resources, query));
            pane.DisplayPropertiesPane();
            var row = new SpreadsheetItemViewModel(sheet);
            pane.Handle(new SelectionChangedClientMessage<SpreadsheetItemViewModel>(scope, new[] { row }, row));

            // A single entry shows that the loader queried managed defines once, for exactly the
            // selected sheet.
            Assert.Equal(new[] { sheetId }, asked);
            var items = pane.LinkItems.ToArray();
            // The three items are LAB, Excavator's rate and HRS, since OLD, FREE and Sand give
            // none.
            Assert.Equal(3, items.Length);

            var define = Assert.IsType<GlobalDefineItemViewModel>(items[0]);
            // LAB holds 10 while Labour holds 12, so it is expected to need a sync.
            Assert.Equal(("LAB", "Rates.xlsx", "Labour", 10m, 12m, true),
                (define.GlobalDefineName, define.SpreadsheetName, define.NamedCell, define.Value, define.SpreadsheetValue, define.RequiresSync));
            var rate = Assert.IsType<BaseResourceBaseRateItemViewModel>(items[1]);
            // Excavator's rate of 8 equals Plant's 8, so no sync is expected.
            Assert.Equal((excavator.Id, 8m, 8m, false), (rate.ResourceId, rate.Value, rate.SpreadsheetValue, rate.RequiresSync));
            var managed = Assert.IsType<DirectCostManagedDefineItemViewModel>(items[2]);
            Assert.Equal((itemId, "HRS", "Direct Cost Schedule / Line 4 / HRS", false),
                (managed.CostScheduleItemId, managed.ManagedDefineName, managed.DisplayName, managed.RequiresSync));
            // Only LAB of the three items is flagged, which gives a count of 1.
            Assert.Equal(1, pane.RequiresSyncCount);
        }
    }
}
