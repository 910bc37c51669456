/*
 * Wraps the exported calendars for cash-flow settings; the constructor starts the list empty so
 * code building an export can add calendars without a null check.
 */
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "CashFlowSettings", Namespace = Constants.EXPORT_NAMESPACE)]
    public class CashFlowSettingsExportModel
    {
        public CashFlowSettingsExportModel()
        {
            Calendars = new List<CalendarExportModel>();
        }

        [DataMember]
        public IList<CalendarExportModel> Calendars { get; set; }
    }
}
