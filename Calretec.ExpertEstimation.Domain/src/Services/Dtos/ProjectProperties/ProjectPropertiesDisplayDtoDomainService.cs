/*
 * Builds the display formatting list with one entry for each value of the FormattingElement enum.
 * An element the project has its own formatting for keeps its override flag and colour. Any other
 * element gets an entry with override off and the colour from the enum value's
 * FormattingElementDefaultColourAttribute.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Dtos.Formatting;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
    public class ProjectPropertiesDisplayDtoDomainService : DomainService, IProjectPropertiesDisplayDtoDomainService
    {
        public ProjectPropertiesDisplayDto ToDto(Project project)
        {
            // ToDictionary throws if the project holds two formatting entries for the same
            // element.
            var existingElements = project.ProjectFormatting.FormattingElements.Select(i => new ProjectPropertiesDisplayFormattingElement(i.Element, i.OverrideUserSettings, i.Colour)).ToDictionary(i => i.Element, i => i);

            // Entries follow the order Enum.GetValues returns, sorted by underlying value, and not
            // the order the project stores them in.
            var formattingElements = ((FormattingElement[])Enum.GetValues(typeof(FormattingElement))).Select(i => 
                existingElements.ContainsKey(i) ?
                existingElements[i] :
                new ProjectPropertiesDisplayFormattingElement(i, false, i.GetAttribute<FormattingElementDefaultColourAttribute>().DefaultColour)).ToList();

            return new ProjectPropertiesDisplayDto(formattingElements);
        }
    }
}
