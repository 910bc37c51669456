/*
 * Project summary figures that combine type margins, adjustments and spread options with GST,
 * margin and style values.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public interface IProjectSummary : IResourceTypeMargins, IAdjustments, ISpreadOptions
    {
        bool GstInSell { get; }

        decimal Gst { get; }

        decimal Margin { get; }

        decimal OallMar { get; }

        decimal CorpMar { get; }

        decimal ProvMarg { get; }

        /// <summary>
        /// MuStyle and CorpStyle are the only settable members here; the rest are read-only.
        /// </summary>
        int MuStyle { get; set; }

        int CorpStyle { get; set; }
    }
}
