/*
 * Checks two domain rules: a project schedule taken through its surrogate form and back still
 * treats project names case-insensitively, and a template calendar changes classification values
 * on one line without touching the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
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

            // The explicit cast to the surrogate and the conversion back into a ProjectSchedule
            // put the schedule through its stored form.
            ProjectSchedule restored = (ProjectScheduleSurrogate)schedule;

            // An answer other than "alpha" shows that "alpha" clashed with the stored "Alpha".
            Assert.NotEqual("alpha", restored.FindUniqueProjectName("alpha"));
        }

        [Fact]
        public void AClassificationValueIsSetAndRemovedOnTheGivenLineOnly()
        {
            var calendar = new TemplateCalendar();
            var classificationId = Guid.NewGuid();
            var first = calendar.InsertLine(Guid.NewGuid(), 1, new Dictionary<Guid, decimal> { [classificationId] = 1m });
            var second = calendar.InsertLine(Guid.NewGuid(), 2, new Dictionary<Guid, decimal> { [classificationId] = 2m });

            calendar.SetClassificationValue(Guid.NewGuid(), first.Id, classificationId, 5m);
            // The expected order follows the lines' positions 1 and 2: the first line now holds 5
            // and the second keeps 2.
            Assert.Equal(new[] { 5m, 2m }, calendar.Lines.Select(line => line.PenaltyRateClassificationValues[classificationId]));

            calendar.RemoveClassificationValue(second.Id, classificationId);
            // After the removal only the first line holds any value, so the flattened values are
            // just 5.
            Assert.Equal(new[] { 5m }, calendar.Lines.SelectMany(line => line.PenaltyRateClassificationValues.Values));
        }
    }
}
