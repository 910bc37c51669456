/*
 * Gives every IsUnderline element a copy named IsUnderlined, which InsertChildNodeInOrder places
 * under the same parent, and the original stays. The new name does not match the search, so the
 * live node list does not grow during the loop.
 */
using System.Xml;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion67;

[Migrator(67)]
public class UpdateCostEstimateIsUnderlineFieldToIsUnderlinedForConsistency : IExportModelMigration
{
    public XmlDocument Migrate(XmlDocument source)
    {
        if (source?.DocumentElement == null) return source;

        var nodesToUpdate = source.GetElementsByTagName("IsUnderline");

        foreach (XmlNode? nodeToChange in nodesToUpdate)
        {
            var newNode = XMLHelper.CloneNode(source, nodeToChange, "IsUnderlined");
            
            XMLHelper.InsertChildNodeInOrder(nodeToChange.ParentNode, newNode);
        }    
        
        return source;
    }
}
