/*
 * Turns each code set's tree of levels and codes into a flat list. Every entry gets a fresh Guid
 * and the Guid of the level that held it. Each CodeSet is read as the version 1 model and
 * flattened by MapCodes. The first CodeSets element is then emptied and refilled with the
 * serialised version 2 sets. A null document, or one with no CodeSet elements, is returned
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion2
{
    [Migrator(2)]
    public class ToVersion2Migrator : XsltExportModelMigration
    {
        /// <summary>
        /// This override does all its work itself and never calls the base Migrate.
        /// </summary>
        public override XmlDocument Migrate(XmlDocument source)
        {
            if (source != null)
            {
                var codeSets = new List<Version2_CodeSetExportModel>();
                var codeSetNodes = source.GetElementsByTagName("CodeSet");
                if (codeSetNodes.Count != 0)
                {
                    // Every old set is read and converted before the container is cleared below.
                    // The node list is live and would be emptied by RemoveAll.
                    foreach (XmlNode codeSetNode in codeSetNodes)
                    {
                        Version1_CodeSetExportModel exportModel = 
                            (Version1_CodeSetExportModel)new DataContractSerializer(typeof(Version1_CodeSetExportModel))
                            .ReadObject(new XmlNodeReader(codeSetNode));

                        Version2_CodeSetExportModel newModel = new Version2_CodeSetExportModel()
                        {
                            Name = exportModel.Name,
                            Description = exportModel.Description
                        };

                        // new Guid() is Guid.Empty, which becomes the ParentLevelId of every
                        // top-level entry. The root CodeList's own name and description are not
                        // carried over. CodeList must not be null, or reading Codes throws.
                        Guid topLevelId = new Guid();
                        List<Version2_CodeExportModel> newCodes = MapCodes(topLevelId, exportModel.CodeList.Codes);
                        newModel.Items = newCodes;

                        codeSets.Add(newModel);
                    }

                    // If no CodeSets element exists, the converted sets are dropped and the
                    // document stays as it was.
                    var codeSetsNode = source.GetElementsByTagName("CodeSets");
                    if (codeSetsNode.Count != 0)
                    {
                        XmlNode codeSetsElement = codeSetsNode[0];
                        // Drops the old children and attributes of the container so only the
                        // rebuilt sets remain.
                        codeSetsElement.RemoveAll();

                        StringBuilder b = new StringBuilder();

                        foreach (var codeSet in codeSets)
                        {
                            b.Clear();
                            // Each set goes through a standalone document and is then imported,
                            // because nodes owned by another XmlDocument cannot be appended to
                            // source.
                            using (XmlWriter w = XmlWriter.Create(b))
                            {
                                new DataContractSerializer(typeof(Version2_CodeSetExportModel)).WriteObject(w, codeSet);
                                w.Flush();

                                XmlDocument newDoc = new XmlDocument();
                                newDoc.LoadXml(b.ToString());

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
        /// Walks the tree depth first and returns entries in pre-order, each level before its
        /// contents. For example, level A holding code x, followed by code y, gives A (parent
        /// Empty), x (parent A), y (parent Empty). Each level's Codes must be non-null, or foreach
        /// throws.
        /// </summary>
        private List<Version2_CodeExportModel> MapCodes(Guid parentId, IEnumerable<Version1_CodeBaseExportModel> codesToProcess)
        {
            var retVal = new List<Version2_CodeExportModel>();

            foreach (var code in codesToProcess)
            {
                var codeAsCode = code as Version1_CodeExportModel;
                var codeAsLevel = code as Version1_CodeLevelExportModel;

                // Missing collections on a code become empty ones, so later migrations can
                // enumerate them without null checks.
                if (codeAsCode != null)
                {
                    Version2_CodeExportModel newCode = new Version2_CodeExportModel()
                    {
                        Id = Guid.NewGuid(),
                        ParentLevelId = parentId,
                        Name = codeAsCode.Name,
                        Unit = codeAsCode.Unit,
                        Quantity = codeAsCode.Quantity,
                        Description = codeAsCode.Description,
                        DirectCostScheduleItems = codeAsCode.DirectCostScheduleItems ?? new Dictionary<int, decimal>(),
                        DirectCostScheduleCostEstimateLines = codeAsCode.DirectCostScheduleCostEstimateLines ?? new Dictionary<int, List<int>>(),
                        GroupResourceCostEstimateLines = codeAsCode.GroupResourceCostEstimateLines ?? new Dictionary<string, List<int>>(),
                        OverheadCostScheduleCostEstimateLines = codeAsCode.OverheadCostScheduleCostEstimateLines ?? new Dictionary<int, List<int>>(),
                        OverheadCostScheduleItems = codeAsCode.OverheadCostScheduleItems ?? new Dictionary<int, decimal>(),
                        ResourceNames = codeAsCode.ResourceNames ?? new string[] { }
                    };

                    retVal.Add(newCode);
                }

                // An entry that is neither a code nor a level, such as a plain CodeBase, matches
                // neither branch and is dropped.
                if (codeAsLevel != null)
                {
                    // A level becomes an ordinary entry with empty collections, a Quantity of 0
                    // and a null Unit. Codes beneath it point to its new Id.
                    Version2_CodeExportModel newCode = new Version2_CodeExportModel()
                    {
                        Id = Guid.NewGuid(),
                        ParentLevelId = parentId,
                        Description = codeAsLevel.Description,
                        Name = codeAsLevel.Name,
                        DirectCostScheduleItems= new Dictionary<int, decimal>(),
                        DirectCostScheduleCostEstimateLines = new Dictionary<int, List<int>>(),
                        GroupResourceCostEstimateLines =new Dictionary<string, List<int>>(),
                        OverheadCostScheduleCostEstimateLines = new Dictionary<int, List<int>>(),
                        OverheadCostScheduleItems = new Dictionary<int, decimal>(),
                        ResourceNames = new string[] { }                       
                    };
                    retVal.Add(newCode);

                    // Recursing with the new Id links each child to this level, and its
                    // descendants follow it directly in the list.
                    retVal.AddRange(MapCodes(newCode.Id, codeAsLevel.Codes));
                }
            }


            return retVal;
        }
    }    
}
