/*
 * Turns the project's ProjectUserDefinedColumns element into a schedule column collection and adds
 * a ResourceUserDefinedColumnExportModels element inside it. Migrate picks a
 * ProjectUserDefinedColumns element that has children and whose parent is named Project. It clones
 * that element with a rename map from ProjectUserDefinedColumns to
 * ScheduleUserDefinedColumnExportModels and adds the node from
 * CreateResourceUserDefinedColumnsNode. It then swaps the clone into the original's position. A
 * null document returns null.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion74
{
    [Migrator(74)]
    public class MigrateProjectUserColumnsToScheduleUserColumns : IExportModelMigration
    {
        #region Public Methods

        public XmlDocument Migrate(XmlDocument source)
        {
            if (source == null)
            {
                return null;
            }

            IEnumerator projectUserColumnsNodesEnumerator = source.GetElementsByTagName(ProjectUserDefinedColumnsExportModel).GetEnumerator();
            XmlNode parentNode = null;
            XmlNode projectUserDefinedColumnsNode = null;
            XmlNode scheduleUserDefinedColumnsNode = null;
            // When several elements qualify, each overwrites the previous choice, so only the last
            // one in document order is migrated. Elements without children, or whose parent is not
            // Project, are ignored.
            while (projectUserColumnsNodesEnumerator != null && projectUserColumnsNodesEnumerator.MoveNext())
            {
                var currentNode = projectUserColumnsNodesEnumerator.Current as XmlNode;
                if (currentNode != null && currentNode.HasChildNodes && currentNode.ParentNode.Name == "Project")
                {
                    projectUserDefinedColumnsNode = currentNode;
                    scheduleUserDefinedColumnsNode = XMLHelper.CloneNode(
                        source,
                        projectUserDefinedColumnsNode,
                        ProjectUserDefinedColumnsExportModel,
                        new Dictionary<string, string> { { OriginalCollectionName, ScheduleUserColumnCollectionName } });

                    parentNode = projectUserDefinedColumnsNode.ParentNode;
                }
            }

            // Nothing qualified, so the document is returned unchanged.
            if (parentNode == null || projectUserDefinedColumnsNode == null || scheduleUserDefinedColumnsNode == null)
            {
                return source;
            }

            XmlNode resourceUserDefinedColumnsNode = CreateResourceUserDefinedColumnsNode(source);
            XMLHelper.InsertChildNodeInOrder(scheduleUserDefinedColumnsNode, resourceUserDefinedColumnsNode);

            // The clone is inserted right after the original before the original is removed,
            // because the original is the position reference. The swap runs after the loop, so the
            // live element list does not change during enumeration.
            parentNode.InsertAfter(scheduleUserDefinedColumnsNode, projectUserDefinedColumnsNode);
            parentNode.RemoveChild(projectUserDefinedColumnsNode);

            return source;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Builds a ResourceUserDefinedColumnExportModels element with an xmlns:a attribute; its
        /// inner XML comes from ResourceUserDefinedColumnXml.
        /// </summary>
        private XmlNode CreateResourceUserDefinedColumnsNode(XmlDocument source)
        {
            var newNode = source.CreateElement(ResourceUserColumnCollectionName);

            var xmlNamespaceAttribute = source.CreateAttribute(XmlNamespaceAttributeName);
            xmlNamespaceAttribute.Value = XmlNamespaceValue;
            newNode.Attributes.Append(xmlNamespaceAttribute);

            newNode.InnerXml = ResourceUserDefinedColumnXml;
            
            return newNode;
        }

        #endregion Private Methods

        #region Private Fields

        private readonly string ProjectUserDefinedColumnsExportModel = "ProjectUserDefinedColumns";
        private readonly string OriginalCollectionName = "ProjectUserDefinedColumns";
        private readonly string ScheduleUserColumnCollectionName = "ScheduleUserDefinedColumnExportModels";
        private readonly string ResourceUserColumnCollectionName = "ResourceUserDefinedColumnExportModels";
        private readonly string XmlNamespaceAttributeName = "xmlns:a";
        private readonly string ResourceUserDefinedColumnXml = string.Empty;
        private readonly string XmlNamespaceValue = "http://calretec.com.au/ExpertEstimation";

        #endregion Private Fields
    }
}
