/*
 * Tells CsvHelper how JobpacExportRowModel maps to CSV by registering each of its properties as a
 * column.
 */
using CsvHelper.Configuration;
using Calretec.ExpertEstimation.ImportExport.Jobpac;

namespace Calretec.ExpertEstimation.Domain.Services.JobpacExport
{
    public class JobpacExportRowModelClassMap : ClassMap<JobpacExportRowModel>
    {
        public JobpacExportRowModelClassMap()
        {
            // With no Index or Name set, CsvHelper orders columns by these Map calls and names
            // each header after its property, so moving or removing a line changes the written
            // layout.
            Map(m => m.SequenceNumber);
            Map(m => m.ItemCode);
            Map(m => m.ItemNumber);
            Map(m => m.CostEstimateLineNumber);
            Map(m => m.Description);
            Map(m => m.MarginPercentNotUsed);
            Map(m => m.ResourceNotUsed);
            Map(m => m.Quantity);
            Map(m => m.Unit);
            Map(m => m.SellRateOrResourceRate);
            Map(m => m.Total);
            Map(m => m.OverheadSpread);
            Map(m => m.MarginSpread);
            Map(m => m.CostCode);
            Map(m => m.ResourceType);
            Map(m => m.ResourceName);
            Map(m => m.JobpacForecastingMethod);
            Map(m => m.ParentSequenceNumber);
            Map(m => m.JobpacHeading);
            Map(m => m.JobpacItemType);
        }
    }
}
