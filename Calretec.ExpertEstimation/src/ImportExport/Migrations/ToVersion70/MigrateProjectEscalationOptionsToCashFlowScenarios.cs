/*
 * Copies the model-wide escalation options into every cash-flow scenario, as one EscalationOptions
 * element inside each scenario's ScenarioOptions. Migrate first builds two lookups.
 * GetResourceTypeFolderIdsByName maps ResourceFolder names to their Ids, and
 * GetEscalationOptionsByResourceTypeName, with CreateEscalationOptions, maps each resource type
 * name to its dated escalation values, held as raw text in ResTypeEscalationOptionXmlValues. The
 * two lookups are joined on the name string. Each scenario then gets a clone of
 * IsEscalationEnabled and a ResourceNodeOptions list that starts with the CreateAllResourcesNode
 * entry and adds one entry per folder that has options.
 */
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion70
{
    [Migrator(70)]
    public class MigrateProjectEscalationOptionsToCashFlowScenarios : IExportModelMigration
    {
        public XmlDocument Migrate(XmlDocument source)
        {
            if (source?.DocumentElement == null)
            {
                return source;
            }

            // A missing escalation options node, scenarios container or scenario list each end the
            // migration with the document unchanged. Only the first element of each tag name is
            // used.
            XmlNode escalationOptionsNode = source.GetElementsByTagName(EscalationOptionsNameIdentifier).Item(0);
            if (escalationOptionsNode == null)
            {
                return source;
            }

            XmlNode cashFlowScenariosNode = source.GetElementsByTagName(CashFlowScenariosNameIdentifier).Item(0);
            if (cashFlowScenariosNode == null)
            {
                return source;
            }

            IEnumerable<XmlNode> cashFlowScenarios = XMLHelper.FindNodes(cashFlowScenariosNode, CashFlowScenarioNameIdentifier);
            if (cashFlowScenarios.IsNullOrEmpty())
            {
                return source;
            }

            // Both lookups are built once and shared, so every scenario receives the same resource
            // entries.
            IDictionary<string, Guid> resourceTypeFolderIdsByName = GetResourceTypeFolderIdsByName(source);
             IDictionary<string, ResTypeEscalationOptionXmlValues[]> escalationOptionsByResourceTypeName =
                GetEscalationOptionsByResourceTypeName(escalationOptionsNode);

            // This one IsEscalationEnabled node is cloned into each scenario, so all scenarios
            // start with the model-wide setting.
            var isEscalationEnabled = XMLHelper.FindNode(escalationOptionsNode, EscalationEnabledNameIdentifier);

            foreach (var scenarioNode in cashFlowScenarios)
            {
                // Scenarios without ScenarioOptions are skipped and get no escalation options.
                XmlNode scenarioOptionsNode = XMLHelper.FindNode(scenarioNode, ScenarioOptionsNameIdentifier);
                if (scenarioOptionsNode == null)
                {
                    continue;
                }

                // A new EscalationOptions tree is built for each scenario because an XML node can
                // have only one parent; inserting a shared tree would move it from one scenario to
                // the next.
                var escalationOption = XMLHelper.CreateElement(source, EscalationOptionsNameIdentifier);
                XMLHelper.InsertChildNodeInOrder(escalationOption,
                    XMLHelper.CloneNode(source, isEscalationEnabled, EscalationEnabledNameIdentifier, null));
                
                XmlNode resourceNodeOptions = XMLHelper.CreateElement(source, ResourceNodeOptionsNameIdentifier);
                XMLHelper.InsertChildNodeInOrder(resourceNodeOptions, CreateAllResourcesNode(source));

                // The loop runs over folders rather than option entries. A resource type name with
                // no matching folder is dropped, and a folder whose name has no options is
                // skipped. Example: options for Labour and Plant with only a Labour folder give
                // one entry, keyed by the Labour folder's Id.
                foreach (var resourceType in resourceTypeFolderIdsByName)
                {
                    ResTypeEscalationOptionXmlValues[] escalationOptions =
                        escalationOptionsByResourceTypeName.GetValueOrDefault(resourceType.Key);

                    if (escalationOptions.IsNullOrEmpty())
                    {
                        continue;
                    }

                    // Convert the ResTypeEscalationOptionsModel into a new CashFlowScenarioEscalationOptions
                    var cashFlowScenEscalationOption = XMLHelper.CreateElement(source, CashFlowScenarioEscalationOptionsResourceNameIdentifier);
                    var resourceNodeId = XMLHelper.CreateElement(source, ResourceNodeIdNameIdentifier);
                    // The entry is keyed by the folder's Id, written in Guid.ToString's default
                    // hyphenated format.
                    resourceNodeId.InnerText = resourceType.Value.ToString();
                    XMLHelper.InsertChildNodeInOrder(cashFlowScenEscalationOption, resourceNodeId);
                    var isInheritingOptions = XMLHelper.CreateElement(source, IsInheritingOptionsNameIdentifier);
                    // IsInheritingOptions is written as false on every entry, including the
                    // CreateAllResourcesNode one.
                    isInheritingOptions.InnerText = "false";
                    XMLHelper.InsertChildNodeInOrder(cashFlowScenEscalationOption, isInheritingOptions);

                    var escalationValues = XMLHelper.CreateElement(source, EscalationValuesNameIdentifier);

                    // Values are copied in the order they were collected. Date, PercentChange and
                    // Comment pass through as strings without parsing.
                    foreach (var escalationOptionModel in escalationOptions)
                    {
                        var escalationValue = XMLHelper.CreateElement(source, CashFlowScenarioResourceNodeEscalationOptionNameIdentifier);
                        var dateValue = XMLHelper.CreateElement(source, DateNameIdentifier);
                        dateValue.InnerText = escalationOptionModel.Date;
                        XMLHelper.InsertChildNodeInOrder(escalationValue, dateValue);
                        var percentageChange = XMLHelper.CreateElement(source, PercentChangeNameIdentifier);
                        percentageChange.InnerText = escalationOptionModel.PercentChange;
                        XMLHelper.InsertChildNodeInOrder(escalationValue, percentageChange);
                        var commentValue = XMLHelper.CreateElement(source, CommentNameIdentifier);
                        commentValue.InnerText = escalationOptionModel.Comment;
                        XMLHelper.InsertChildNodeInOrder(escalationValue, commentValue);

                        XMLHelper.InsertChildNodeInOrder(escalationValues, escalationValue);
                    }

                    XMLHelper.InsertChildNodeInOrder(cashFlowScenEscalationOption, escalationValues);
                    
                    XMLHelper.InsertChildNodeInOrder(resourceNodeOptions, cashFlowScenEscalationOption);
                }
                XMLHelper.InsertChildNodeInOrder(escalationOption, resourceNodeOptions);
                XMLHelper.InsertChildNodeInOrder(scenarioOptionsNode, escalationOption);
            }

            return source;
        }

        /// <summary>
        /// Builds the first ResourceNodeOptions entry: ResourceNodeId set to Guid.Empty's text,
        /// IsInheritingOptions false, and an EscalationValues element with no children, so it holds
        /// no dated values.
        /// </summary>
        private XmlNode CreateAllResourcesNode(XmlDocument source)
        {
            var resourceNode = XMLHelper.CreateElement(source, CashFlowScenarioEscalationOptionsResourceNameIdentifier);
            var resourceNodeId = XMLHelper.CreateElement(source, ResourceNodeIdNameIdentifier);
            resourceNodeId.InnerText = Guid.Empty.ToString();
            XMLHelper.InsertChildNodeInOrder(resourceNode, resourceNodeId);
            var isInheritingOptions = XMLHelper.CreateElement(source, IsInheritingOptionsNameIdentifier);
            isInheritingOptions.InnerText = "false";
            XMLHelper.InsertChildNodeInOrder(resourceNode, isInheritingOptions);
            var escalationValues = XMLHelper.CreateElement(source, EscalationValuesNameIdentifier);
            XMLHelper.InsertChildNodeInOrder(resourceNode, escalationValues);
            
            return resourceNode;
        }

        /// <summary>
        /// Reads ResourceTypeOptions, whose children are key/value pairs: the a:Key text is used as
        /// the resource type name, and a:Value holds that type's ResourceTypeEscalationOptions.
        /// When ResourceTypeOptions is absent an empty dictionary comes back, and no scenario gets
        /// per-folder entries.
        /// </summary>
        private IDictionary<string, ResTypeEscalationOptionXmlValues[]> GetEscalationOptionsByResourceTypeName(XmlNode escalationNode)
        {
            XmlNode resourceTypeOptions = XMLHelper.FindNode(escalationNode, ResourceTypeOptionsNameIdentifier);

            if (resourceTypeOptions == null)
            {
                return new Dictionary<string, ResTypeEscalationOptionXmlValues[]>();
            }

            var tempDictionary = new Dictionary<string, List<ResTypeEscalationOptionXmlValues>>();
            foreach (XmlNode keyValuePairNode in resourceTypeOptions.ChildNodes)
            {
                XmlNode keyNode = XMLHelper.FindNode(keyValuePairNode, KeyTypeNameIdentifier);
                XmlNode valueNode = XMLHelper.FindNode(keyValuePairNode, ValueTypeNameIdentifier);

                var resourceType = keyNode.InnerText;

                // Repeated keys are merged rather than rejected: two pairs for the same name with
                // two and three options give one array of five, with the first pair's values
                // first.
                if (!tempDictionary.ContainsKey(resourceType))
                {
                    tempDictionary.Add(resourceType, new List<ResTypeEscalationOptionXmlValues>());
                }

                var escalationOptions
                    = XMLHelper.FindNodes(valueNode, ResTypeEscalationOptionsNameIdentifier);
                tempDictionary[resourceType].AddRange(CreateEscalationOptions(escalationOptions));
            }

            // Lists become arrays only after every pair is read, because a name's list can still
            // grow until then.
            return tempDictionary.ToDictionaryWithCapacity(kvp => kvp.Key, kvp => kvp.Value.ToArray());
        }

        /// <summary>
        /// Returns an array in every case, empty when IsNullOrEmpty reports no nodes, so the
        /// caller's AddRange needs no checks.
        /// </summary>
        private IEnumerable<ResTypeEscalationOptionXmlValues> CreateEscalationOptions(IEnumerable<XmlNode> resTypeOptionsNode)
        {
            var resTypeEscalationOptions = new List<ResTypeEscalationOptionXmlValues>();
            if (resTypeOptionsNode.IsNullOrEmpty())
            {
                return resTypeEscalationOptions.ToArray();
            }

            foreach (var escalationOptionNode in resTypeOptionsNode)
            {
                XmlNode date = XMLHelper.FindNode(escalationOptionNode, DateNameIdentifier);
                XmlNode percentChange = XMLHelper.FindNode(escalationOptionNode, PercentChangeNameIdentifier);
                XmlNode comment = XMLHelper.FindNode(escalationOptionNode, CommentNameIdentifier);

                // Each option is expected to contain Date, PercentChange and Comment children.
                // Their text is stored as it is, so dates and percentages keep their original
                // formatting in the output.
                resTypeEscalationOptions.Add(new ResTypeEscalationOptionXmlValues
                {
                    Date = date.InnerText,
                    PercentChange = percentChange.InnerText,
                    Comment = comment.InnerText
                });
            }

            return resTypeEscalationOptions.ToArray();
        }

        /// <summary>
        /// Collects ResourceFolder elements anywhere in the document whose ParentId text equals
        /// Guid.Empty.ToString(), keyed by their Name text. A folder lacking ParentId, Name or Id
        /// is ignored. A duplicate name keeps the last folder's Id because the indexer overwrites.
        /// An Id that is not Guid text makes the Guid constructor throw FormatException.
        /// </summary>
        private IDictionary<string, Guid> GetResourceTypeFolderIdsByName(XmlDocument source)
        {
            XmlNodeList resourceTypeFolderNodes = source.GetElementsByTagName(ResourceFolderName);
            var resourceTypeFolders = new Dictionary<string, Guid>();

            IEnumerator resourceTypeFolderNodesEnumerator = resourceTypeFolderNodes.GetEnumerator();

            while (resourceTypeFolderNodesEnumerator.MoveNext())
            {
                if (!(resourceTypeFolderNodesEnumerator.Current is XmlNode resourceTypeFolderNode))
                {
                    continue;
                }
                
                XmlNode parentIdNode = XMLHelper.FindNode(resourceTypeFolderNode, ParentIdName);
                XmlNode nameNode = XMLHelper.FindNode(resourceTypeFolderNode, NodeName);
                XmlNode idNode = XMLHelper.FindNode(resourceTypeFolderNode, IdName);
                
                if (parentIdNode != null
                    && nameNode  != null
                    && idNode    != null
                    && parentIdNode.InnerText == Guid.Empty.ToString())
                {
                    resourceTypeFolders[nameNode.InnerText] = new Guid(idNode.InnerText);
                }
            }
            
            return resourceTypeFolders;
        }
        
        /// <summary>
        /// Raw text of one dated escalation value, kept as strings so it can be written back
        /// without conversion.
        /// </summary>
        private class ResTypeEscalationOptionXmlValues
        {
            public string Date { get; set; }
            public string Comment { get; set; }
            public string PercentChange { get; set; }
        }

        private const string EscalationOptionsNameIdentifier = "EscalationOptions";
        private const string CashFlowScenariosNameIdentifier = "CashFlowScenarios";
        private const string CashFlowScenarioNameIdentifier = "CashFlowScenario";
        private const string EscalationEnabledNameIdentifier = "IsEscalationEnabled";
        private const string ScenarioOptionsNameIdentifier = "ScenarioOptions";
        private const string ResourceNodeOptionsNameIdentifier = "ResourceNodeOptions";
        private const string CashFlowScenarioEscalationOptionsResourceNameIdentifier = "CashFlowScenarioEscalationOptionsResourceNode";
        private const string ResourceNodeIdNameIdentifier = "ResourceNodeId";
        private const string IsInheritingOptionsNameIdentifier = "IsInheritingOptions";
        private const string EscalationValuesNameIdentifier = "EscalationValues";
        private const string CashFlowScenarioResourceNodeEscalationOptionNameIdentifier = "CashFlowScenarioResourceNodeEscalationOption";
        private const string DateNameIdentifier = "Date";
        private const string PercentChangeNameIdentifier = "PercentChange";
        private const string CommentNameIdentifier = "Comment";
        private const string ResourceTypeOptionsNameIdentifier = "ResourceTypeOptions";
        private const string KeyTypeNameIdentifier = "a:Key";
        private const string ValueTypeNameIdentifier = "a:Value";
        private const string ResTypeEscalationOptionsNameIdentifier = "ResourceTypeEscalationOptions";
        private const string ResourceFolderName = "ResourceFolder";
        private const string ParentIdName = "ParentId";
        private const string NodeName = "Name";
        private const string IdName = "Id";
    }
}
