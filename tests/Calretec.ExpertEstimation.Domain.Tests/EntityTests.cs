using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Xunit;

namespace Calretec.ExpertEstimation.Domain.Tests
{
    public class EntityTests
    {
        /// <summary>
        /// A catalogue restored from its stored form matches names ignoring case, as a new one does.
        /// </summary>
        [Fact]
        public void ARestoredCatalogueMatchesProjectNamesIgnoringCase()
        {
            var schedule = new ProjectSchedule();
            schedule.AddProjectMetadata(new ProjectMetadata(Guid.NewGuid(), "Alpha", Guid.Empty));

            ProjectSchedule restored = (ProjectScheduleSurrogate)schedule;

            Assert.NotEqual("alpha", restored.FindUniqueProjectName("alpha"));
        }
    }
}
