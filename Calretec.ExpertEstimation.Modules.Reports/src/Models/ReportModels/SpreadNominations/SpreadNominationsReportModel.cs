/*
 * Models the spread nominations report. A root object holds the item rows and a
 * ShowReceivedSpreadPools option. Each row type lists an item's estimated and sell figures, its
 * nomination type and value, the text for a zero sell, a lock flag on the sell rate, and text
 * formatting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadNominations
{
    public class SpreadNominationsReportModel : ExpertEstimationReportModel
    {
        public IEnumerable<SpreadNominationsReportItemModel> Items { get; set; }
        public bool ShowReceivedSpreadPools { get; set; }
    }

    public class SpreadNominationsReportItemModel : IFormatReportItems
    {
        public int LineNumber { get; set; }
        public string ItemNumber { get; set; }
        public string Description { get; set; }
        public string Formula { get; set; }

        public decimal? Quantity { get; set; }
        public string Unit { get; set; }

        public decimal? EstimatedRate { get; set; }
        public decimal? EstimatedTotal { get; set; }

        public decimal? SellRate { get; set; }
        public decimal? SellTotal { get; set; }

        /// <summary>
        /// NominationType is nullable, so an item can carry no nomination type at all.
        /// </summary>
        public NominationType? NominationType { get; set; }
        public decimal? NominationValue { get; set; }
        public string ZeroSellText { get; set; }

        public bool SellRateLocked { get; set; }

        /// <summary>
        /// Each Receives flag and ContributesToTotal is an independent boolean, and this class
        /// derives none of them from the nomination type or value.
        /// </summary>
        public bool ReceivesHidden { get; set; }
        public bool ReceivesOverhead { get; set; }
        public bool ReceivesRiskAndOpportunities { get; set; }
        public bool ReceivesPreadjustments { get; set; }
        public bool ReceivesMargin { get; set; }
        public bool ReceivesPostadjustments { get; set; }
        public bool ContributesToTotal { get; set; }

        public bool IsUnderlined { get; set; }
        public bool IsExcluded { get; set; }
        public bool IsBold { get; set; }
        public bool IsItalics { get; set; }
        public System.Nullable<Color> Highlight { get; set; }
    }
}
