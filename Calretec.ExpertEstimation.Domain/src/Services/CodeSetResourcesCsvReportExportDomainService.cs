/*
 * Builds a CSV export of a code set resources report and returns it as UTF-8 bytes.
 * ExportReportAsCsv sets up a CsvHelper writer over an in-memory stream and registers a class map
 * built from the report options. It writes the header, then walks the code tree through
 * ExportReport, sorting codes by name at each level. Each code's resource rows are written before
 * those of its child codes. The same options choose both the total columns in the map and the
 * resource types used to filter rows, so rows and header stay in step.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services
    {
    public class CodeSetResourcesCsvReportExportDomainService : DomainService, ICodeSetResourcesCsvReportExportDomainService
        {
        public ExportCodeSetResourcesReportAsCsvResponse ExportReportAsCsv(RequestBase<ExportCodeSetResourcesReportAsCsvRequest> request)
            {
            CodeSetResourcesReportDto reportDto = request.Request.CodeSetResourcesReport;
            CodeSetResourcesReportOptionsDto reportOptions = request.Request.CodeSetResourcesReportOptions;

            // If any of these three collections is null, the method returns null rather than an
            // empty file, so callers must handle a null response.
            if (reportDto.CodeSets == null || reportDto.Codes == null || reportDto.ResourceTypes == null)
                return null;

            // Write CSV.
            using (var memoryStream = new MemoryStream())
                {
                // Encoding.UTF8 makes the StreamWriter write a byte order mark at the start of the
                // output.
                using (var streamWriter = new StreamWriter(memoryStream, Encoding.UTF8))
                    {
                    var csvConfiguration = new CsvConfiguration(CultureInfo.InvariantCulture)
                        {
                        HasHeaderRecord = true, // File does contain header.
                        TrimOptions = TrimOptions.Trim | TrimOptions.InsideQuotes, // Removes white space around each header and value, also inside quotes.
                        IgnoreBlankLines = false // If enabled and a blank line is encountered it will not be passed to the class mapping and will skip adding a empty line in the csv.
                        };

                    using (var csvWriter = new CsvWriter(streamWriter, csvConfiguration))
                        {
                        csvWriter.Context.RegisterClassMap(new RowModelClassMap(reportOptions));
                        // The header comes from the registered map, so it names only the mapped
                        // columns. It is written even when no resource type is selected, and the
                        // file then holds only the header.
                        csvWriter.WriteHeader<RowModel>();
                        csvWriter.NextRecord();

                        if (reportOptions.ShowAtLeastOneResourceType)
                            {
                            // This list only filters rows. The column order is fixed separately by
                            // RowModelClassMap.
                            var resourceTypes = new List<ResourceType>();
                            if (reportOptions.ShowLabourResources)
                                {
                                resourceTypes.Add(ResourceType.Labour);
                                }

                            if (reportOptions.ShowMaterialResources)
                                {
                                resourceTypes.Add(ResourceType.Material);
                                }

                            if (reportOptions.ShowPlantResources)
                                {
                                resourceTypes.Add(ResourceType.Plant);
                                }

                            if (reportOptions.ShowSubcontractResources)
                                {
                                resourceTypes.Add(ResourceType.Subcontract);
                                }

                            if (reportOptions.ShowOtherResources)
                                {
                                resourceTypes.Add(ResourceType.Other);
                                }

                            foreach (CodeForCodeSetResourcesReportDto codeReportDto in reportDto.Codes.OrderBy(c => c.Name))
                                {
                                // The same selected types are passed to every code, and
                                // ExportReport reuses them for the code's descendants.
                                ExportReport(codeReportDto, resourceTypes.ToArray(), csvWriter);
                                }
                            }
                        }
                    }
                // This runs after the CsvWriter and StreamWriter have been disposed, which flushes
                // their buffered text into the stream. MemoryStream.ToArray still works once the
                // stream is closed; reading it earlier could miss buffered rows.
                return new ExportCodeSetResourcesReportAsCsvResponse { ReportData = memoryStream.ToArray() };
                }
            }

        /// <summary>
        /// Writes one code's rows and then recurses into its children in name order, giving a
        /// depth-first, parent-first layout across the whole tree.
        /// </summary>
        private void ExportReport(CodeForCodeSetResourcesReportDto dto, ResourceType[] resourceTypes, CsvWriter csvWriter)
            {
            // A resource is kept only if its ResourceTypeTotals gives a value for at least one
            // selected type. For example, with Labour and Material selected, a resource carrying
            // only a Plant total is dropped. The query is lazy and runs when WriteRecords
            // enumerates it.
            IEnumerable<RowModel> rows = dto.Resources
                .Where(r => resourceTypes.Any(rt => r.ResourceTypeTotals.GetValueOrDefault(rt).HasValue))
                .OrderBy(r => r.ResourceName)
                .Select(r => new RowModel
                    {
                    CodeName = dto.Path,
                    CodeDescription = dto.Description,
                    ResourceName = r.ResourceName,
                    ResourceDescription = r.Description,
                    Unit = r.Unit,
                    Quantity = r.Quantity,
                    Rate = r.Rate,
                    Total = r.Total,
                    LabourTotal = r.ResourceTypeTotals.GetValueOrDefault(ResourceType.Labour),
                    MaterialTotal = r.ResourceTypeTotals.GetValueOrDefault(ResourceType.Material),
                    PlantTotal = r.ResourceTypeTotals.GetValueOrDefault(ResourceType.Plant),
                    SubcontractTotal = r.ResourceTypeTotals.GetValueOrDefault(ResourceType.Subcontract),
                    OtherTotal = r.ResourceTypeTotals.GetValueOrDefault(ResourceType.Other)
                    });

            // No header is written here, because the caller writes it once before any code is
            // exported. Each row is written through the registered RowModelClassMap.
            csvWriter.WriteRecords((IEnumerable)rows);

            // A null ChildCodes list ends the recursion for this branch.
            if (dto.ChildCodes != null)
                {
                foreach (CodeForCodeSetResourcesReportDto childCodeDto in dto.ChildCodes.OrderBy(c => c.Name))
                    {
                    ExportReport(childCodeDto, resourceTypes, csvWriter);
                    }
                }
            }

        #region Row Model

        /// <summary>
        /// Carries one CSV row. The class map, not the order of these properties, decides which
        /// columns appear and in what order.
        /// </summary>
        protected class RowModel
            {
            public string CodeName { get; set; }

            public string CodeDescription { get; set; }

            public string ResourceName { get; set; }

            public string ResourceDescription { get; set; }

            public decimal? Quantity { get; set; }

            public string Unit { get; set; }

            public decimal? Rate { get; set; }

            public decimal? LabourTotal { get; set; }

            public decimal? MaterialTotal { get; set; }

            public decimal? PlantTotal { get; set; }

            public decimal? SubcontractTotal { get; set; }

            public decimal? OtherTotal { get; set; }

            public decimal? Total { get; set; }
            }

        /// <summary>
        /// Columns appear in the order of the Map calls. Each type total column is added only when
        /// its option is set, matching the row filter in ExportReportAsCsv.
        /// </summary>
        protected sealed class RowModelClassMap : ClassMap<RowModel>
            {
            public RowModelClassMap(CodeSetResourcesReportOptionsDto options)
                {
                Map(m => m.CodeName).Name("Code");

                Map(m => m.CodeDescription).Name("Code Description");

                Map(m => m.ResourceName).Name("Resource Name");

                Map(m => m.ResourceDescription).Name("Resource Description");

                Map(m => m.Quantity).Name("Quantity");

                Map(m => m.Unit).Name("Unit");

                Map(m => m.Rate).Name("Rate");

                if (options.ShowLabourResources)
                    {
                    Map(m => m.LabourTotal).Name("Labour");
                    }

                if (options.ShowMaterialResources)
                    {
                    Map(m => m.MaterialTotal).Name("Material");
                    }

                if (options.ShowPlantResources)
                    {
                    Map(m => m.PlantTotal).Name("Plant");
                    }

                if (options.ShowSubcontractResources)
                    {
                    Map(m => m.SubcontractTotal).Name("Subcontract");
                    }

                if (options.ShowOtherResources)
                    {
                    // The Other column takes the custom title when it is not blank, and otherwise
                    // falls back to the enum name, "Other".
                    Map(m => m.OtherTotal).Name(options.OtherResourceTypeTitle.IsNotNullOrWhiteSpace() ? options.OtherResourceTypeTitle : ResourceType.Other.ToString());
                    }

                Map(m => m.Total).Name("Total");
                }
            }

        #endregion
        }
    }
