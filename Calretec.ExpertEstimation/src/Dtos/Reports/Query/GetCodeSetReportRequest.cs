using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{

    /// <summary>
    /// Query to get a report containing all the code sets held within the library.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetCodeSetReportRequest : ReportRequestBase
    {
    }
}
