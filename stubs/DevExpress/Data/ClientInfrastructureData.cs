// Stands in for DevExpress.Data as the client infrastructure (007) uses it: the custom summary
// calculation steps of a grid's total (start, each row, finish).
using System;

namespace DevExpress.Data
{
    public enum CustomSummaryProcess
    {
        Start,
        Calculate,
        Finalize
    }

    public class CustomSummaryEventArgs : EventArgs
    {
        public CustomSummaryEventArgs(CustomSummaryProcess summaryProcess, object item, object fieldValue, object row)
        {
            SummaryProcess = summaryProcess;
            Item = item;
            FieldValue = fieldValue;
            Row = row;
        }

        public CustomSummaryProcess SummaryProcess { get; }

        /// <summary>The summary item being calculated.</summary>
        public object Item { get; }

        public object FieldValue { get; }

        public object Row { get; }

        /// <summary>The handle of the row being added (Calculate step).</summary>
        public int RowHandle { get; set; }

        public object TotalValue { get; set; }

        public bool TotalValueReady { get; set; }
    }
}
