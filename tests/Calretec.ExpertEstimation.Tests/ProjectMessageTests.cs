using System;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.Spreading;
using Newtonsoft.Json;
using Xunit;

namespace Calretec.ExpertEstimation.Tests
{
    /// <summary>
    /// Saved project messages are JSON documents written with null values left out and the message
    /// type named, and are rebuilt through each type's JSON constructor.
    /// </summary>
    public class ProjectMessageTests
    {
        [Fact]
        public void SavedOverheadChildItemsMessageWithoutALineKeepsNoLineNumber()
        {
            var settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, TypeNameHandling = TypeNameHandling.Auto };
            ProjectMessage message = new SpreadCalcSpreadAllocFromOverheadChildItemsProjectMessage("Specific", null, Guid.NewGuid());

            var json = JsonConvert.SerializeObject(message, typeof(ProjectMessage), settings);
            var restored = (ProjectMessageWithLineNumber)JsonConvert.DeserializeObject<ProjectMessage>(json, settings);

            Assert.IsType<SpreadCalcSpreadAllocFromOverheadChildItemsProjectMessage>(restored);
            Assert.Null(restored.LineNumber);
        }
    }
}
