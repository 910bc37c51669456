/*
 * Sets Quantity to 1 on every CostScheduleItem, at any depth, that has a non-empty ProvisionalSum
 * child, changing the items in place.
 */
using Calretec.ExpertEstimation.Extensions;
using System.Xml;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion71
{
    [Migrator(71)]
    public class MigrateProvisionalSumsWithoutQuantityToAValidQuantityOfOne : IExportModelMigration
    {
        #region Public Methods

        public XmlDocument Migrate(XmlDocument source)
        {
            if (source?.DocumentElement == null)
            {
                return source;
            }

            XmlNodeList scheduleItems = source.GetElementsByTagName("CostScheduleItem");
            if (scheduleItems == null)
            {
                return source;
            }

            for (int index = 0; index < scheduleItems.Count; index++)
            {
                XmlNode scheduleItem = scheduleItems.Item(index);
                XmlNode provisionalSumIdentifierNode = XMLHelper.FindNode(scheduleItem, ProvisionalSumIdentifierName);
                // Items with no ProvisionalSum child, or with empty text there, keep their
                // quantity.
                if (provisionalSumIdentifierNode == null || provisionalSumIdentifierNode.InnerText.IsNullOrEmpty())
                {
                    continue;
                }

                XmlNode quantityNode = XMLHelper.FindNode(scheduleItem, QuantityName);
                // Only a quantity not equal in value to one is rewritten: "1.00" parses to a value
                // equal to 1 and stays as written, while "0", empty text or "abc" become "1". The
                // i:nil attribute is removed first so the element no longer declares itself nil.
                if (!decimal.TryParse(quantityNode?.InnerText, out decimal activeQuantity) || activeQuantity != ValidQuantity)
                {
                    quantityNode.Attributes.RemoveNamedItem(NullElementAttributeName);
                    quantityNode.InnerText = ValidQuantity.ToString();
                }
            }

            return source;
        }
        
        #endregion Public Methods

        #region Private Fields

        private readonly string ProvisionalSumIdentifierName = "ProvisionalSum";
        private readonly string QuantityName = "Quantity";
        private readonly string NullElementAttributeName = "i:nil";

        private readonly decimal ValidQuantity = decimal.One;

        #endregion Private Fields
    }
}
