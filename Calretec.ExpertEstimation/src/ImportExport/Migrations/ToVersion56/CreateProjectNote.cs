/*
 * Adds an empty project note to a document that has a root element: a ProjectNote element in the
 * Namespace constant, with one empty Content child, placed by InsertOrderedNode. A null document,
 * or one without a root, comes back unchanged.
 */
using System.Xml;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion56;

[Migrator(56)]
public class CreateProjectNote : IExportModelMigration
{
    private const string Namespace = "http://calretec.com.au/ExpertEstimation";

    public XmlDocument Migrate(XmlDocument source)
    {
        if (source != null && source.DocumentElement != null)
        {
            var projectNoteNode = source.CreateElement("ProjectNote", Namespace);
            var contentNode = source.CreateElement("Content");
            projectNoteNode.AppendChild(contentNode);
            source.InsertOrderedNode(projectNoteNode);
        }

        return source;
    }
}
