/*
 * Holds the optional query filters for listing global defines in one project, adding fields to
 * ProjectRequestModel. Each property carries a RequestMetadata attribute that sets its location to
 * the query string and gives its description text.
 */
using Calretec.ExpertEstimation.APIv2Models.Attributes;
using System.Net.Http;

namespace Calretec.ExpertEstimation.APIv2Models.RequestModels
{
    /// <summary>
    /// Global define query within one project. All filters are optional.
    /// </summary>
    public class GlobalDefinesRequestModel : ProjectRequestModel
    {
        /// <summary>
        /// As a string, Name defaults to null, so a caller who omits it leaves this filter unset.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Global Defines by a name containing the parameter.")]
        public string Name { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Global Defines by a description containing the parameter.")]
        public string Description { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Global Defines by a reference containing the parameter.")]
        public string Reference { get; set; }

        /// <summary>
        /// Typed as decimal, although the description says containing.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Global Defines by a value containing the parameter")]
        public decimal? Value { get; set; }

        /// <summary>
        /// Being nullable, this bound stays null unless supplied; nothing in this class ties it to
        /// ValueLessThan.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Global Defines by a value more than the parameter.")]
        public decimal? ValueMoreThan { get; set; }

        /// <summary>
        /// Set together with ValueMoreThan, for example 10 and 20, the two describe a range.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Global Defines by a value less than the parameter.")]
        public decimal? ValueLessThan { get; set; }
    }
}
