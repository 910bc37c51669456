/*
 * Declares the WCF query contract ResourceCalculationTemplatesQuery, which reads templates,
 * calculation sheets, template calendars and template calendar totals. Each operation exchanges
 * one request and one response, both serialized by protobuf-net.
 */
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates.Query;
using ProtoBuf;
using ProtoBuf.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts {
    /// <summary>
    /// The wire name drops the Service suffix that the interface name carries, so clients must bind
    /// to ResourceCalculationTemplatesQuery exactly.
    /// </summary>
    [ServiceContract(Name = "ResourceCalculationTemplatesQuery")]
    [ProtoContract]
    public interface IResourceCalculationTemplatesQueryService {
        [OperationContract]
        [ProtoBehavior]
        GetTemplatesResponse GetTemplates(GetTemplatesRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetCalculationSheetResponse GetCalculationSheet(GetCalculationSheetRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetTemplateCalendarResponse GetTemplateCalendar(GetTemplateCalendarRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetTemplateCalendarTotalsResponse GetTemplateCalendarTotals(GetTemplateCalendarTotalsRequest request);
    }
}
