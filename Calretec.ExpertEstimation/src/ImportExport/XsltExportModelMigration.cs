/*
 * Base class for migrations that rewrite an export XML document with an XSLT stylesheet embedded
 * in the subclass's own assembly. Migrate first checks for MigratorAttribute, then runs
 * BeforeTransform on the source. It loads the stylesheet named after the subclass's full type
 * name, transforms the source into a string and parses that string into a new XmlDocument. Finally
 * it runs AfterTransform on the new document and returns it, while the source keeps only the
 * changes made by BeforeTransform.
 */
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

namespace Calretec.ExpertEstimation.ImportExport
{
    /// <summary>
    /// Simpl delegator that completes the XLST doc migration process
    /// </summary>
    public abstract class XsltExportModelMigration : IExportModelMigration
    {
        public virtual XmlDocument Migrate(XmlDocument source)
        {
            // Throws before any other work if the concrete class lacks MigratorAttribute.
            if (GetType().GetCustomAttribute<MigratorAttribute>() == null)
            {
                throw new System.Exception(
                    "It looks like you forgot to put the ExportModelMigration attribute on the migration class!");
            }

            BeforeTransform(source);

            var xltStream = ReadResource();

            // Create the and load the XSLT
            var xslt = new XslCompiledTransform();
            // Disposing this reader also closes the resource stream it wraps.
            using (var stylesheetReader = new XmlTextReader(xltStream))
            {
                xslt.Load(stylesheetReader);
            }

            // Create a stream to hold the transform output
            var sb = new StringBuilder();
            using (var outputStream = new StringWriter(sb))
            {
                // Disposing the writer flushes its output into sb before sb is read.
                using (var resultWriter = new XmlTextWriter(outputStream))
                {
                    xslt.Transform(source, resultWriter);
                }
            }

            // now create a new xmldoc to hold the resulting document
            var output = new XmlDocument();
            // Throws if the transform output is not well-formed XML with a single root element.
            output.LoadXml(sb.ToString());

            AfterTransform(output);

            return output;
        }

        protected virtual string XsltFileName => $"{GetType().Name}.xslt";

        private Stream ReadResource()
        {
            var migrationType = GetType();
            // The resource name is the full type name plus .xslt; for example, a class
            // Ns.V2Migration needs an embedded resource named Ns.V2Migration.xslt.
            var resourceName = $"{migrationType.FullName}.xslt";

            var xltStream = migrationType.Assembly.GetManifestResourceStream(resourceName);
            if (xltStream == null)
                throw new MissingManifestResourceException($"No embedded resource found for XLST migration sheet named {resourceName}");
            return xltStream;
        }

        /// <summary>
        /// BeforeTransform may change the source in place before the transform runs; AfterTransform
        /// may change the new output before it is returned.
        /// </summary>
        protected virtual void BeforeTransform(XmlDocument document)
        {
        } // no-op by default
        
        protected virtual void AfterTransform(XmlDocument document)
        {
        } // no-op by default
    }
}
