/*
 * Splits each non-group resource's ExcelCellIdentifier into a BaseRateExcelCellIdentifier that
 * carries the old value and a nil SellRateExcelCellIdentifier. Migrate visits every Resource
 * element and hands it to MigrateResource. That method checks RequiresMigration, clones the old
 * node under the new name, and builds the sell-rate node. It then lets InsertElementsIntoResource
 * add both nodes and remove the original. A null document returns null, and resources with no
 * ExcelCellIdentifier are left as they are.
 */
using System;
using System.Collections;
using System.Xml;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion72
{
    [Migrator(72)]
    public class MigrateBaseResourceExcelCellIdentifierNameToBaseRateExcelCellIdentifier : IExportModelMigration
    {
        #region Public Methods

        public XmlDocument Migrate(XmlDocument source)
        {
            if (source == null)
            {
                return null;
            }

            // The tag match covers Resource elements at any depth, group resources included;
            // RequiresMigration filters those out later.
            IEnumerator resourceNodesEnumerator = source.GetElementsByTagName("Resource").GetEnumerator();

            if (resourceNodesEnumerator == null)
            {
                return source;
            }

            while (resourceNodesEnumerator.MoveNext())
            {
                var currentNode = resourceNodesEnumerator.Current as XmlNode;
                if (currentNode == null)
                {
                    throw new ArgumentNullException("resource");
                }

                MigrateResource(source, currentNode);
            }

            return source;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// True only when IsGroupResource is present with text exactly "false". A missing flag,
        /// "true", or "False" with a capital letter leaves the resource alone, since the comparison
        /// is case-sensitive.
        /// </summary>
        private bool RequiresMigration(XmlNode resource)
        {
            XmlNode isGroupResource = XMLHelper.FindNode(resource, IsGroupResourceNode);
            return isGroupResource != null && isGroupResource.InnerText == "false";
        }

        private void MigrateResource(XmlDocument source, XmlNode resource)
        {
            if (!RequiresMigration(resource))
            {
                return;
            }

            XmlNode excelCellIdentifier = null;
            excelCellIdentifier = XMLHelper.FindSingleNode(resource, OldExcelCellIdentifierName);
            if (excelCellIdentifier == null)
            {
                return;
            }

            // The clone keeps the old node's content under the new name. The original is still
            // needed as a reference until it is removed.
            XmlNode newExcelCellIdentifier = XMLHelper.CloneNode(source, excelCellIdentifier, BaseRateExcelCellIdentifierName, null);
            InsertElementsIntoResource(resource, newExcelCellIdentifier, CreateSellRateExcelCellIdentifierNode(source), excelCellIdentifier);
        }

        /// <summary>
        /// Both new nodes go in before the old one is removed, and their placement is left to
        /// InsertChildNodeInOrder.
        /// </summary>
        private void InsertElementsIntoResource(XmlNode resource, XmlNode baseRateExcelCellIdentifier, XmlNode sellRateExcelCellIdentifier, XmlNode oldExcelCellIdentifier)
        {
            XMLHelper.InsertChildNodeInOrder(resource, baseRateExcelCellIdentifier);
            XMLHelper.InsertChildNodeInOrder(resource, sellRateExcelCellIdentifier);
            resource.RemoveChild(oldExcelCellIdentifier);
        }

        /// <summary>
        /// The sell-rate node has no content: i:nil set to true and an xmlns:a declaration are
        /// added as plain attributes, on an element created with no namespace URI.
        /// </summary>
        private XmlNode CreateSellRateExcelCellIdentifierNode(XmlDocument source)
        {
            var newNode = source.CreateElement(SellRateExcelCellIdentifierName);

            var nullAttribute = source.CreateAttribute(NullElementAttributeName);
            nullAttribute.Value = "true";

            var xmlNamespaceAttribute = source.CreateAttribute(XmlNamespaceAttributeName);
            xmlNamespaceAttribute.Value = XmlNamespaceValue;

            newNode.Attributes.Append(nullAttribute);
            newNode.Attributes.Append(xmlNamespaceAttribute);

            return newNode;
        }

        #endregion Private Methods

        #region Private Fields

        private readonly string IsGroupResourceNode = "IsGroupResource";
        private readonly string OldExcelCellIdentifierName = "ExcelCellIdentifier";
        private readonly string BaseRateExcelCellIdentifierName = "BaseRateExcelCellIdentifier";
        private readonly string SellRateExcelCellIdentifierName = "SellRateExcelCellIdentifier";
        private readonly string NullElementAttributeName = "i:nil";
        private readonly string XmlNamespaceAttributeName = "xmlns:a";
        private readonly string XmlNamespaceValue = "http://schemas.datacontract.org/2004/07/Calretec.ExpertEstimation.Dtos.ProjectAttachments";

        #endregion Private Fields
    }
}
