/*
 * Adds EffectiveMarkupUpperThreshold with text 5 and EffectiveMarkupLowerThreshold with text 0 to
 * the first SpreadOptions element in the document. Migrate builds both nodes through CreateNode
 * and passes them to InsertElementsIntoSpreadOptions, which inserts the upper one and then the
 * lower one via InsertChildNodeInOrder.
 */
using System.Xml;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion76
{
    [Migrator(76)]
    public class AddEffectiveMarkupThresholdsToSpreadOptions : IExportModelMigration
    {
        public XmlDocument Migrate(XmlDocument source)
        {
            // The document must not be null here. Only spreadOptionsNodes[0] is changed; later
            // SpreadOptions elements, and documents with none, stay as they are.
            XmlNodeList spreadOptionsNodes = source.GetElementsByTagName(SpreadOptionsName);
            if (spreadOptionsNodes.Count == 0)
            {
                return source;
            }
            var spreadOptionsNode = spreadOptionsNodes[0];
            
            XmlNode upperThresholdNode = CreateUpperThresholdNode(source);
            XmlNode lowerThresholdNode = CreateLowerThresholdNode(source);
            
            InsertElementsIntoSpreadOptions(spreadOptionsNode, upperThresholdNode, lowerThresholdNode);

            return source;
        }
        
        private void InsertElementsIntoSpreadOptions(XmlNode spreadOptions, XmlNode upperThresholdNode, XmlNode lowerThresholdNode)
        {
            XMLHelper.InsertChildNodeInOrder(spreadOptions, upperThresholdNode);
            XMLHelper.InsertChildNodeInOrder(spreadOptions, lowerThresholdNode);
        }

        private XmlNode CreateUpperThresholdNode(XmlDocument source)
        {
            return CreateNode(source, UpperThresholdName, UpperThresholdValue);
        }
        
        private XmlNode CreateLowerThresholdNode(XmlDocument source)
        {
            return CreateNode(source, LowerThresholdName, LowerThresholdValue);
        }

        private XmlNode CreateNode(XmlDocument source, string name, string value)
        {
            return XMLHelper.CreateElementWithValue(source, name, value, null, null);
        }
        
        private readonly string SpreadOptionsName = "SpreadOptions";
        private readonly string UpperThresholdName = "EffectiveMarkupUpperThreshold";
        /// <summary>
        /// The defaults are stored as text, so they appear in the XML exactly as 5 and 0.
        /// </summary>
        private readonly string UpperThresholdValue = "5";

        private readonly string LowerThresholdName = "EffectiveMarkupLowerThreshold";
        private readonly string LowerThresholdValue = "0";
    }
}
