using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Autofac;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Features.Locking.Behaviours;
using Calretec.ExpertEstimation.Client.Modules;
using Calretec.ExpertEstimation.Client.Providers.ResourceCalculationSheet;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheets;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplateCalendars;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates.Query;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The template calendar and resource calculation sheet screens, built by the container with
    /// the client's calculations module against a copy of the server, work out their line totals.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class ResourceTemplateTotalsTests : IClassFixture<ServerFixture>, IDisposable
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        private readonly IContainer _container;
        private readonly List<IClientChannel> _subscriptionChannels = new List<IClientChannel>();
        private readonly IResourceCalculationTemplateCommandService _commands;
        private readonly Guid _templateId;

        public ResourceTemplateTotalsTests(ServerFixture fixture)
        {
            Assert.True(fixture.Started, fixture.Server.Output);
            _container = ClientContainer.Build(fixture.Server.BaseAddress, _subscriptionChannels);
            _container.Resolve<ICurrentProject>().Id = _container.Resolve<IProjectManagementCommandService>()
                .CreateNewProject(new CreateNewProjectRequest { ProjectDto = new CreateProjectDto { ProjectName = "Totals " + Guid.NewGuid().ToString("N") } }).ProjectId;
            _commands = _container.Resolve<IResourceCalculationTemplateCommandService>();
            _templateId = _commands.AddResourceCalculationTemplate(new AddResourceCalculationTemplateRequest()).NewTemplate.Id;
        }

        public void Dispose() => _container.Dispose();

        private ILifetimeScope ScreenScope() => _container.BeginLifetimeScope(b =>
        {
            b.RegisterModule<CalculationsModule>();
            b.RegisterType<ResourceCalculationTemplatesProvider>().As<IResourceCalculationTemplatesProvider>().SingleInstance();
            b.RegisterType<TemplateCalendarViewModel>();
            b.RegisterType<CalculationSheetViewModel>();
            b.RegisterType<CalculationSheetPropertiesViewModel>();
            b.RegisterInstance(Generator.CreateInterfaceProxyWithoutTarget<ISecurityProvider>(new Answers(_ => null)));
            b.RegisterInstance(Generator.CreateInterfaceProxyWithoutTarget<IViewModelLockBehaviour>(new Answers(_ => false)));
            b.RegisterInstance(Generator.CreateInterfaceProxyWithoutTarget<IGlobalDefinesProvider>(new Answers(_ => new IGlobalDefineDataModel[0])));
        });

        private static T Open<T>(ILifetimeScope scope, Guid templateId) where T : ViewModel
        {
            var screen = scope.Resolve<T>(new NamedParameter("templateId", templateId), new NamedParameter("templateName", "Concreter"));
            ((IActivate)screen).Activate();
            // The screen loads its data off the calling thread, then runs its Initialize.
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady, 10000));
            return screen;
        }

        /// <summary>
        /// The calendar: 8 h Ordinary and 2 h Time and a half (factor 1.5) give a total of
        /// 10 and 11 equivalent ordinary hours when the screen opens, and again when an edited
        /// hour is handed on by the view.
        /// </summary>
        [Fact]
        public void TemplateCalendarScreenWorksOutItsLineTotals()
        {
            var queries = _container.Resolve<IResourceCalculationTemplatesQueryService>();
            PenaltyRateClassificationMetadataDto Classification(string name) =>
                queries.GetTemplates(new GetTemplatesRequest()).Templates.Single(t => t.Id == _templateId).Classifications.Single(c => c.Name == name);
            var ordinary = Classification("Ordinary");
            // The server gives an added classification its own id.
            _commands.SavePenaltyRateClassifications(new SavePenaltyRateClassificationsRequest
            {
                UpdatedClassificationList = new PenaltyRateClassificationMetadataListDto
                {
                    CalculationSheetId = _templateId,
                    PenaltyRateClassifications = new[] { ordinary, new PenaltyRateClassificationMetadataDto { Name = "Time and a half", Factor = 1.5m } }
                }
            });
            var timeAndAHalf = Classification("Time and a half");
            _commands.UpdateTemplateCalendar(new UpdateTemplateCalendarRequest
            {
                TemplateId = _templateId,
                UpdatedTemplateCalendar = new UpdateTemplateCalendarRequestDto
                {
                    Lines = new[]
                    {
                        new TemplateCalendarLineRequestDto
                        {
                            Id = Guid.NewGuid(), LineNumber = 1,
                            PenaltyRateClassifications =
                            {
                                new TemplateCalendarLinePenaltyRateClassificationRequestDto { Id = ordinary.Id, Name = ordinary.Name, Value = 8m },
                                new TemplateCalendarLinePenaltyRateClassificationRequestDto { Id = timeAndAHalf.Id, Name = timeAndAHalf.Name, Value = 2m }
                            }
                        }
                    }
                }
            });

            using (var scope = ScreenScope())
            {
                scope.Resolve<IResourceCalculationTemplatesProvider>().Load(CancellationToken.None);
                var screen = Open<TemplateCalendarViewModel>(scope, _templateId);

                var line = Assert.Single(screen.Items);
                Assert.Equal((10m, 11m), (line.Total, line.EquivalentOrdinaryHours));

                line.PenaltyRateClassifications[timeAndAHalf.Id].Value = 4m;
                screen.CalculateTotals();
                Assert.Equal((12m, 14m), (line.Total, line.EquivalentOrdinaryHours));
            }
        }

        /// <summary>
        /// A sheet line's formula, reading one of the sheet's managed defines, is worked out when
        /// the screen opens: its formula result, and its total as the formula result times the
        /// line's value.
        /// </summary>
        [Fact]
        public void CalculationSheetScreenWorksOutItsLinesFormulaResults()
        {
            var queries = _container.Resolve<IResourceCalculationTemplatesQueryService>();
            var sheet = queries.GetCalculationSheet(new GetCalculationSheetRequest { TemplateId = _templateId }).ResourceCalculationSheet;
            var lines = sheet.Lines.OrderBy(l => l.LineNumber).ToList();
            lines.Add(new LineDto { Id = Guid.NewGuid(), LineNumber = lines.Count + 1, Description = "Allowance", Formula = "#Crew * 1.5", Value = 2m });
            _commands.UpdateCalculationSheet(new UpdateCalculationSheetRequest
            {
                CalculationSheetId = sheet.Id,
                UpdatedCalculationSheet = new UpdateCalculationSheetDto { Lines = lines.ToArray() }
            });

            _commands.UpdateManagedDefines(new UpdateManagedDefinesRequest
            {
                TemplateId = _templateId,
                UpdatedManagedDefines = new ManagedDefineListDto { ManagedDefines = { new ManagedDefineDto { Name = "Crew", Value = 6m, OrderNumber = 1 } } }
            });

            using (var scope = ScreenScope())
            {
                var screen = Open<CalculationSheetViewModel>(scope, _templateId);

                var line = screen.Items.Single(l => l.Description == "Allowance");
                Assert.Equal((9m, 18m), (line.FormulaResult, line.Total));
            }
        }
    }
}
