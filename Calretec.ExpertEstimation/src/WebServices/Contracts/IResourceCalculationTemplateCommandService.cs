/*
 * Declares the WCF command contract ResourceCalculationTemplatesCommandService. It adds, removes,
 * reinserts, renames, describes and pastes resource calculation templates, and it updates their
 * calculation sheets, calendars, penalty rate classifications and managed defines. Each operation
 * takes one request and returns one response, and protobuf-net serializes both through
 * ProtoBehavior.
 */
using System.ServiceModel;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using SavePenaltyRateClassificationsRequest = Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate.SavePenaltyRateClassificationsRequest;
using SavePenaltyRateClassificationsResponse = Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate.SavePenaltyRateClassificationsResponse;

namespace Calretec.ExpertEstimation.WebServices.Contracts {
    /// <summary>
    /// The wire name is plural (Templates) while the interface name is singular, and clients bind
    /// to the plural string given here.
    /// </summary>
    [ServiceContract(Name = "ResourceCalculationTemplatesCommandService")]
    [ProtoContract]
    public interface IResourceCalculationTemplateCommandService {
        
        [OperationContract]
        [ProtoBehavior]
        AddResourceCalculationTemplateResponse AddResourceCalculationTemplate(AddResourceCalculationTemplateRequest request);

        [OperationContract]
        [ProtoBehavior]
        RemoveResourceCalculationTemplatesResponse RemoveResourceCalculationTemplates(RemoveResourceCalculationTemplatesRequest request);

        /// <summary>
        /// Reinsert is an operation of its own, with its own messages, separate from Remove. Its
        /// method name becomes the wire action, so its spelling must match what clients send.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        ReinsertResourceCalculationTemplatesResponse ReinsertResourceCalculationTemplates(ReinsertResourceCalculationTemplatesRequest request);
        
        [OperationContract]
        [ProtoBehavior]
        UpdateTemplateNameResponse UpdateTemplateName(UpdateTemplateNameRequest request);
        
        [OperationContract]
        [ProtoBehavior]
        UpdateTemplateDescriptionResponse UpdateTemplateDescription(UpdateTemplateDescriptionRequest request);
        
        [OperationContract]
        [ProtoBehavior]
        UpdateCalculationSheetResponse UpdateCalculationSheet(UpdateCalculationSheetRequest request);
        
        /// <summary>
        /// The request and response names here resolve through the using aliases at the top of the
        /// file. Those aliases bind both names to the ResourceCalculationTemplate namespace, ahead
        /// of a same-named type in any namespace imported by a plain using directive.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        SavePenaltyRateClassificationsResponse SavePenaltyRateClassifications(SavePenaltyRateClassificationsRequest request);
        
        [OperationContract]
        [ProtoBehavior]
        UpdateTemplateCalendarResponse UpdateTemplateCalendar(UpdateTemplateCalendarRequest request);

        [OperationContract]
        [ProtoBehavior]
        PasteTemplatesResponse PasteTemplates(PasteTemplatesRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateManagedDefinesResponse UpdateManagedDefines(UpdateManagedDefinesRequest request);
    }
}
