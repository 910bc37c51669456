/*
 * Rewrites every code set in the document so that each code's direct schedule item percentages and
 * direct cost estimate line lists become lists of allocation records, each tagged
 * CodeAllocationType.CostAndIncome. Each CodeSet element is read with DataContractSerializer into
 * the version 9 shape and converted to the version 10 shape. The first CodeSets element is then
 * emptied and refilled with the re-serialised sets. All other parts of each code pass through
 * unchanged. A null document, or one with no CodeSet elements, is returned untouched.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion10
{
    [Migrator(10)]
    public sealed class ConvertDirectScheduleCodeAllocations : IExportModelMigration
    {
        /// <summary>
        /// Changes the given document in place and returns that same instance. If CodeSet elements
        /// exist but there is no CodeSets element, the converted models are dropped and the
        /// document is left as it was.
        /// </summary>
        public XmlDocument Migrate(XmlDocument source)
        {
            if (source != null)
            {
                var newCodeSetModels = new List<Version10CodeSetExportModel>();
                var deserializer = new DataContractSerializer(typeof(Version9CodeSetExportModel));
                var serializer = new DataContractSerializer(typeof(Version10CodeSetExportModel));
                var codeSetNodes = source.GetElementsByTagName("CodeSet");
                if (codeSetNodes.Count != 0)
                {
                    // AddRange reads the whole list at once, so every old CodeSet is read before
                    // the container is cleared below. GetElementsByTagName gives a live list, so
                    // reading it lazily after RemoveAll would find no nodes.
                    newCodeSetModels.AddRange(codeSetNodes
                        .Cast<XmlNode>()
                        .Select(csn => (Version9CodeSetExportModel)deserializer.ReadObject(new XmlNodeReader(csn)))
                        .Select(oldCodeSetExportModel => UpdateCodeSetExportModel(oldCodeSetExportModel)));

                    var codeSetsNode = source.GetElementsByTagName("CodeSets");
                    if (codeSetsNode.Count != 0)
                    {
                        XmlNode codeSetsElement = codeSetsNode[0];
                        // RemoveAll on an element drops its attributes as well as its children, so
                        // only the rebuilt CodeSet elements remain.
                        codeSetsElement.RemoveAll();

                        StringBuilder b = new StringBuilder();
                        
                        foreach (var codeSet in newCodeSetModels)
                        {
                            // One builder is reused for every set, so it must be cleared or each
                            // new document would hold the text of the earlier sets.
                            b.Clear();
                            using (XmlWriter w = XmlWriter.Create(b))
                            {
                                serializer.WriteObject(w, codeSet);
                                w.Flush();

                                XmlDocument newDoc = new XmlDocument();
                                newDoc.LoadXml(b.ToString());

                                // The set is written to a separate document and then imported,
                                // because nodes from another XmlDocument cannot be appended to
                                // source directly.
                                var newCodeSetNode = source.ImportNode(newDoc.GetElementsByTagName("CodeSet")[0], true);
                                codeSetsElement.AppendChild(newCodeSetNode);
                            }
                        }
                    }
                }
            }
            return source;
        }

        /// <summary>
        /// Items is a lazy Select, so UpdateCodeModel runs only when the serializer walks the set.
        /// That happens once per set, inside the write loop in Migrate.
        /// </summary>
        private Version10CodeSetExportModel UpdateCodeSetExportModel(Version9CodeSetExportModel oldCodeSetExportModel)
        {
            var newCodeSetExportModel = new Version10CodeSetExportModel()
            {
                Name = oldCodeSetExportModel.Name,
                Description = oldCodeSetExportModel.Description,
                Items = oldCodeSetExportModel.Items.Select(UpdateCodeModel)
            };
            return newCodeSetExportModel;
        }

        /// <summary>
        /// Only the two direct-cost collections change shape. Overhead, group-resource and
        /// resource-name data are carried over by reference.
        /// </summary>
        private Version10CodeExportModel UpdateCodeModel(Version9CodeExportModel model)
        {
            return new Version10CodeExportModel()
            {
                Id = model.Id,
                ParentLevelId = model.ParentLevelId,
                Name = model.Name,
                Description = model.Description,
                Quantity = model.Quantity,
                Unit = model.Unit,
                ResourceNames = model.ResourceNames,
                DirectScheduleItemAllocations = UpdateDirectScheduleItemAllocations(model.DirectCostScheduleItems),
                DirectCostScheduleCostEstimateLines = UpdateDirectScheduleCostEstimateLineAllocations(model.DirectCostScheduleCostEstimateLines),
                OverheadCostScheduleItems = model.OverheadCostScheduleItems,
                OverheadCostScheduleCostEstimateLines = model.OverheadCostScheduleCostEstimateLines,
                GroupResourceCostEstimateLines = model.GroupResourceCostEstimateLines
            };
        }

        /// <summary>
        /// Each dictionary entry becomes one allocation with a fresh Guid, for example {3: 25.0}
        /// becomes ScheduleItemLineNumber 3 with AllocatedPercentage 25.0. The dictionary must not
        /// be null, because Select on null throws.
        /// </summary>
        private Version10CodeDirectScheduleItemAllocationExportModel[] UpdateDirectScheduleItemAllocations(Dictionary<int, decimal> directCostScheduleItems)
        {
            return directCostScheduleItems.Select(a => new Version10CodeDirectScheduleItemAllocationExportModel()
            {
                Id = Guid.NewGuid(),
                ScheduleItemLineNumber = a.Key,
                AllocatedPercentage = a.Value,
                AllocationType = CodeAllocationType.CostAndIncome
            }).ToArray();
        }

        private Version10CodeDirectScheduleCostEstimateLineAllocationExportModel[] UpdateDirectScheduleCostEstimateLineAllocations(Dictionary<int, List<int>> directCostScheduleCostEstimateLines)
        {
            return directCostScheduleCostEstimateLines.SelectMany(i => i.Value.Select(a => new Version10CodeDirectScheduleCostEstimateLineAllocationExportModel()
            {
                CostEstimateLineNumber = a,
                ScheduleItemLineNumber = i.Key,
                AllocationType = CodeAllocationType.CostAndIncome
            }).ToArray()).ToArray();
        }

        
    }
}
