/*
 * Calendar line requests scoped by a lock scope id. Their namespace lets their class names repeat
 * those of other request classes. CreateLineClientRequest fixes a line number and an optional line
 * request DTO, and it has a settable Line slot. LinesClientRequest carries a settable collection
 * of calendar line view models.
 */
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplateCalendars;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using System;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.ResourceCalculationSheets.Calendar
{
    public class CreateLineClientRequest : ScopedClientRequestBase
    {
        /// <summary>
        /// lineRequestDto defaults to null, so a caller may pass only the line number.
        /// </summary>
        public CreateLineClientRequest(Guid lockScope, int forLineNumber, TemplateCalendarLineRequestDto lineRequestDto = null) : base(lockScope)
        {
            ForLineNumber = forLineNumber;
            LineRequestDto = lineRequestDto;
        }

        public int ForLineNumber { get; private set; }
        public TemplateCalendarLineRequestDto LineRequestDto { get; private set; }

        public TemplateCalendarLineViewModel Line { get; set; }
    }

    public class LinesClientRequest : ScopedClientRequestBase
    {
        public LinesClientRequest(Guid lockScope) : base(lockScope)
        {
        }

        public BindableCollectionEx<TemplateCalendarLineViewModel> Items { get; set; }
    }
}
