/*
 * Turns every spread option on for direct schedule items. For each CostScheduleItem whose
 * grandparent element is named DirectCostSchedule, six Receives…Spread child elements with the
 * text "true" are appended to the item. Items under any other grandparent, such as overhead
 * schedules, are left unchanged. A null document is returned as it was.
 */
using System;
using System.Xml;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion19
{
    [Migrator(19)]
    public class SetSpreadPoolOptionsOnDirectScheduleItemsToTrue : IExportModelMigration
    {
        public XmlDocument Migrate(XmlDocument source)
        {
            if (source != null)
            {
                var costScheduleItems = source.GetElementsByTagName("CostScheduleItem");
                var costScheduleEnumerator = costScheduleItems.GetEnumerator();
                // Appending inside the loop is fine even though the list is live, because the
                // added elements are not named CostScheduleItem and never join the list.
                while (costScheduleEnumerator != null && costScheduleEnumerator.MoveNext())
                {
                    XmlNode costScheduleItem = costScheduleEnumerator.Current as XmlNode;
                    if (costScheduleItem == null)
                    {
                        throw new ArgumentNullException("item");
                    }
                    XmlNode parentNode = costScheduleItem.ParentNode;
                    if (parentNode == null)
                    {
                        throw new ArgumentNullException("parentNode");
                    }
                    // The test compares the qualified Name, so only an unprefixed
                    // DirectCostSchedule grandparent matches.
                    if ((parentNode.ParentNode != null) && (parentNode.ParentNode.Name == "DirectCostSchedule"))
                    {
                        // Every flag is written as the literal text "true", whatever the item held
                        // before.
                        XmlElement receivesOverheadSpreadElement = XMLHelper.CreateElementWithValue(source, "ReceivesOverheadSpread", "true");
                        XmlElement receivesMarginSpreadElement = XMLHelper.CreateElementWithValue(source, "ReceivesMarginSpread", "true");
                        XmlElement receivesPreAdjustmentSpreadElement = XMLHelper.CreateElementWithValue(source, "ReceivesPreAdjustmentSpread", "true");
                        XmlElement receivesPostAdjustmentSpreadElement = XMLHelper.CreateElementWithValue(source, "ReceivesPostAdjustmentSpread", "true");
                        XmlElement receivesRiskAndOpportunitiesSpreadElement = XMLHelper.CreateElementWithValue(source, "ReceivesRiskAndOpportunitiesSpread", "true");
                        XmlElement receivesHiddenItemSpreadElement = XMLHelper.CreateElementWithValue(source, "ReceivesHiddenItemSpread", "true");

                        // The flags go after any existing children, in this fixed order. Nothing
                        // checks whether an item already has them.
                        costScheduleItem.AppendChild(receivesOverheadSpreadElement);
                        costScheduleItem.AppendChild(receivesMarginSpreadElement);
                        costScheduleItem.AppendChild(receivesPreAdjustmentSpreadElement);
                        costScheduleItem.AppendChild(receivesPostAdjustmentSpreadElement);
                        costScheduleItem.AppendChild(receivesRiskAndOpportunitiesSpreadElement);
                        costScheduleItem.AppendChild(receivesHiddenItemSpreadElement);
                    }
                }
            }
            return source;
        }
    }
}
