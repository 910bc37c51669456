/*
 * Replaces the separate highlight settings in the first ProjectFormatting element with a
 * FormattingElements list of four FormattingElement entries. Migrate reads the two
 * automatic-highlight flags, then calls BuildElementNode once per highlight. The three schedule
 * highlights follow the schedule flag, and the cost-estimate formula highlight follows the
 * estimate flag. Each entry gets an Element name and an Override of true, plus a Colour copied
 * from the old highlight node only when its flag is true. The finished list is added to
 * ProjectFormatting last, and the old nodes stay where they were.
 */
using System.Xml;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion68
{
    [Migrator(68)]
    public class MigrateIndividualFormattingPropertiesToListOfFormattingElementsItems : IExportModelMigration
    {
        public XmlDocument Migrate(XmlDocument source)
        {
            if (source?.DocumentElement == null)
            {
                return source;
            }

            // Only the first ProjectFormatting element is migrated. Item(0) returns null when
            // there is none, and the document then comes back unchanged.
            XmlNode projectFormatting = source.GetElementsByTagName(ProjectFormatting).Item(0);
            if (projectFormatting == null)
            {
                return source;
            }

            XmlElement formattingElements = XMLHelper.CreateElement(source, FormattingElements);

            // A missing flag node falls back to "False", and text that bool.TryParse rejects (for
            // example "yes") also ends as false, so no colour is copied in either case. Parsing
            // ignores case, so "True" and "true" both turn it on.
            if (!bool.TryParse(XMLHelper.FindNode(projectFormatting, AutomaticScheduleHighlight)?.InnerText ?? "False",
                    out var scheduleHighlightIsAutomatic))
            {
                scheduleHighlightIsAutomatic = false;
            }

            if (!bool.TryParse(
                    XMLHelper.FindNode(projectFormatting, AutomaticCostEstimateHighlight)?.InnerText ?? "False",
                    out var estimateHighlightIsAutomatic))
            {
                estimateHighlightIsAutomatic = false;
            }

            // Entries are appended in call order, so the list reads parent, child, sum formula,
            // then cost-estimate formula.
            BuildElementNode(source, scheduleHighlightIsAutomatic,
                XMLHelper.FindNode(projectFormatting, ParentHighlight), formattingElements,
                CostScheduleParentHighlight);
            BuildElementNode(source, scheduleHighlightIsAutomatic,
                XMLHelper.FindNode(projectFormatting, ChildHighlight), formattingElements, CostScheduleChildHighlight);
            BuildElementNode(source, scheduleHighlightIsAutomatic, XMLHelper.FindNode(projectFormatting, SumHighlight),
                formattingElements, CostScheduleSumFormulaHighlight);
            BuildElementNode(source, estimateHighlightIsAutomatic,
                XMLHelper.FindNode(projectFormatting, CostEstimateFormulaighlight), formattingElements, CostEstimateFormulaHighlight);

            XMLHelper.InsertChildNodeInOrder(projectFormatting, formattingElements);

            return source;
        }

        /// <summary>
        /// Builds one FormattingElement and appends it to newFormattingElementsNode. The Element
        /// and Override children are always written. The Colour child is a renamed clone of
        /// colourNodeToClone and is added only when that node exists and automaticHighlight is
        /// true, so a missing old highlight yields an entry with no colour.
        /// </summary>
        private void BuildElementNode(XmlDocument source, bool automaticHighlight, XmlNode colourNodeToClone,
                                      XmlElement newFormattingElementsNode, string nodeValue)
        {
            XmlElement baseElement = XMLHelper.CreateElement(source, FormattingElement);

            // Add the string identifying what this formatting element refers to.
            XmlNode elementNameNode = XMLHelper.CreateElementWithValue(source, ElementName, nodeValue);
            XMLHelper.InsertChildNodeInOrder(baseElement, elementNameNode);

            // Add node to specify whether the formatting is specifying a user-override.
            XmlNode overrideNode = XMLHelper.CreateElement(source, OverrideName);
            // The value is fixed at true for every migrated entry, whatever the old flags held.
            overrideNode.InnerText = "true";
            XMLHelper.InsertChildNodeInOrder(baseElement, overrideNode);

            // Clone the colour node if the highlight is set to automated, and add the formatting element.
            if (colourNodeToClone != null && automaticHighlight)
            {
                XmlNode highlightColourNode =
                    XMLHelper.CloneNode(source, colourNodeToClone, ColourPropertyName, null);
                XMLHelper.InsertChildNodeInOrder(baseElement, highlightColourNode);
            }

            // AppendChild keeps entries in call order, while the children inside each entry are
            // placed through InsertChildNodeInOrder.
            newFormattingElementsNode.AppendChild(baseElement);
        }

        private const string ProjectFormatting = "ProjectFormatting";
        private const string FormattingElements = "FormattingElements";
        private const string FormattingElement = "FormattingElement";
        private const string AutomaticScheduleHighlight = "AutomaticScheduleHighlight";
        private const string AutomaticCostEstimateHighlight = "AutomaticCostEstimateHighlight";
        private const string ParentHighlight = "ParentHighlight";
        private const string ChildHighlight = "ChildHighlight";
        private const string SumHighlight = "SumHighlight";
        private const string CostEstimateFormulaighlight = "CostEstimateFormulaighlight";
        private const string CostScheduleParentHighlight = "CostScheduleParentHighlight";
        private const string CostScheduleChildHighlight = "CostScheduleChildHighlight";
        private const string CostScheduleSumFormulaHighlight = "CostScheduleSumFormulaHighlight";
        private const string CostEstimateFormulaHighlight = "CostEstimateFormulaHighlight";
        private const string ElementName = "Element";
        private const string OverrideName = "Override";
        private const string ColourPropertyName = "Colour";
    }
}
