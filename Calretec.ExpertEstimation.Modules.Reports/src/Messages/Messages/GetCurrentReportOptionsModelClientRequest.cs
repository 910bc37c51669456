using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Messages.Messages
{
    /// <summary>
    /// A request for the options model of the report currently hosting the content
    /// </summary>
    public class GetCurrentReportOptionsModelClientRequest : ClientInfrastructure.Events.Requests.ScopedClientRequestBase
    {
        /// <summary>
        /// The request is marked as one that must be handled; OptionsModel stays null until a
        /// handler fills it in.
        /// </summary>
        public GetCurrentReportOptionsModelClientRequest(Guid scopeId) : base(scopeId)
        {
            MustBeHandled = true;
        }

        /// <summary>
        /// The current options model
        /// </summary>
        public Models.OptionModels.ReportDisplayOptionsModel? OptionsModel { get; set; }
    }
}
