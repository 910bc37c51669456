/*
 * Turns the ErrorOnMultiMatrixItemAssignment flag into a ProjectMessageSettings element that holds
 * a ProjectMessageDefinedLevels list. Only the first flag element anywhere in the document is
 * read, and without one the document is left unchanged. InsertOrderedNode decides where the
 * settings element goes.
 */
using System.Xml;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion62;

[Migrator(62)]
public class MigrateMatricesProjMessageToProjectMessageSettings : IExportModelMigration
{
    public XmlDocument Migrate(XmlDocument source)
    {
        if (source == null || source.DocumentElement == null ) return source;
        var node = source.GetElementsByTagName("ErrorOnMultiMatrixItemAssignment").Item(0);
        if (node == null) return source;
        var projMessageSettingsNode = XMLHelper.CreateElement(source, "ProjectMessageSettings");
        var projMessageDefinedLevelsNode = XMLHelper.CreateElement(source, "ProjectMessageDefinedLevels");

        // Only the exact text "false" adds an entry. For example, false yields one
        // ProjectMessageSettingExportModel with type MatrixItemAssignedMultipleTimesProjectMessage
        // and level DoNotRaise, while true or any other text leaves the defined levels empty.
        if (node.InnerText == "false")
        {
            var projMessageTypeNode = XMLHelper.CreateElement(
                source,
                "ProjectMessageType"
            );
            // typeof(...).Name gives the simple class name, without its namespace.
            projMessageTypeNode.InnerText = typeof(MatrixItemAssignedMultipleTimesProjectMessage).Name;
            var projMessageLevelNode = XMLHelper.CreateElement(
                source,
                "ProjectMessageLevel"
            );
            projMessageLevelNode.InnerText = ProjectMessageLevel.DoNotRaise.ToString();

            var projMessageSettingExportModelNode = XMLHelper.CreateElement(
                source, "ProjectMessageSettingExportModel"
            );
            projMessageSettingExportModelNode.AppendChild(projMessageTypeNode);
            projMessageSettingExportModelNode.AppendChild(projMessageLevelNode);

            projMessageDefinedLevelsNode.AppendChild(projMessageSettingExportModelNode);
        }

        projMessageSettingsNode.AppendChild(projMessageDefinedLevelsNode);
        source.InsertOrderedNode(projMessageSettingsNode);
        return source;
    }
}
