/*
 * Checks that the project save points screen loads its list from a query service and reloads it
 * after the server announces a new save point, putting the newest first. The service is a Castle
 * proxy built over a list the test changes between the two loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.ViewModels.Manage.ProjectSavePoints;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectSavePoints;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    public class ManageScreensTests
    {
        /// <summary>
        /// The project save points screen lists the server's save points, newest first, and reads
        /// them again when the server announces a new one.
        /// </summary>
        [Fact]
        public void SavePointsScreenListsTheServersSavePointsAndReloadsWhenOneIsCreated()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            // The first save point is a day old, so one created now has to come before it.
            var savePoints = new List<ProjectSavePointDto> { new ProjectSavePointDto { Id = Guid.NewGuid(), Name = "Tender", UtcCreatedDate = DateTimeOffset.UtcNow.AddDays(-1) } };
            // The answer ignores the call and copies the list at the moment of each call, so
            // adding to savePoints later changes only what the next load sees.
            var service = new ProxyGenerator().CreateInterfaceProxyWithoutTarget<IProjectSavePointsQueryService>(new Answers(i =>
                new GetProjectSavePointsResponse { ProjectSavePointsInfo = new ProjectSavePointsInfoDto { ProjectSavePoints = savePoints.ToList() } }));
            var screen = new ProjectSavePointsViewModel(broker, null, service);
            broker.Subscribe(screen);
            screen.PopulateData();

            // The newer save point is added last, so the expected order comes only from the screen
            // sorting by date.
            savePoints.Add(new ProjectSavePointDto { Id = Guid.NewGuid(), Name = "Award", UtcCreatedDate = DateTimeOffset.UtcNow });
            broker.PublishServerMessage(new ProjectSavePointCreatedMessage());

            Assert.Equal(new[] { "Award", "Tender" }, screen.Items.Select(s => s.Name));
            // Keeps the screen reachable until the very end, so it cannot be collected while the
            // message is handled and checked.
            GC.KeepAlive(screen);
        }
    }
}
