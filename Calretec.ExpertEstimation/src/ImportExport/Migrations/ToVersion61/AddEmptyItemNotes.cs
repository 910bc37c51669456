/*
 * Gives a document that has a root an ItemNotes element wrapping one empty Notes element, both in
 * the Namespace constant, and hands it to InsertOrderedNode for placement. A null document, or one
 * without a root, is returned untouched.
 */
using System.Xml;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion61;

[Migrator(61)]
public class AddEmptyItemNotes : IExportModelMigration
{
    // ReSharper disable once StringLiteralTypo
    private const string Namespace = @"http://calretec.com.au/ExpertEstimation";

    public XmlDocument Migrate(XmlDocument source)
    {
        if (source == null || source.DocumentElement == null ) return source;
        
        var itemNotesNode = source.CreateElement("ItemNotes", Namespace);
        var notesNode = source.CreateElement("Notes", Namespace);

        itemNotesNode.AppendChild(notesNode);
        source.InsertOrderedNode(itemNotesNode);
        
        return source;
    }
}
