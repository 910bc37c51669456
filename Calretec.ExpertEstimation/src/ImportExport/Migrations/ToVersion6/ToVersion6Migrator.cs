/*
 * Gives each TakeOffSet in the model's first TakeOffSets element a numbered ReferenceName child.
 * Migrate hands a non-null document to ProcessTakeOffSets. That method walks the TakeOffSets
 * children in document order, builds each name through CreateElementWithValue, and uses FindNode
 * to find the TakeOff child that the new element must come before. The document is changed in
 * place and the same instance is returned; a null document is passed back untouched.
 */
using System.Collections;
using System.Xml;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion6
{
    /// <summary>
    /// Sets ReferenceName for export model take off sets since the
    /// takeoff sets in an export model do not have reference names
    /// </summary>
    [Migrator(6)]
    public class ToVersion6Migrator : IExportModelMigration
    {
        #region Fields

        /// <summary>
        /// Namespace URI given to each ReferenceName element this class creates.
        /// </summary>
        private const string Namespace = "http://calretec.com.au/ExpertEstimation";

        #endregion

        #region Methods (public)

        public XmlDocument Migrate(XmlDocument source)
        {
            if (source != null)
            {
                ProcessTakeOffSets(source);
            }

            return source;
        }

        #endregion


        #region Methods (private)

        private void ProcessTakeOffSets(XmlDocument source)
        {
            // Only the first TakeOffSets element is processed. The indexer yields null when the
            // document has none, and the method then does nothing.
            var takeOffSets = source.GetElementsByTagName("TakeOffSets")[0];
            if (takeOffSets != null)
            {
                IEnumerator takeOffSetEnumerator = takeOffSets.ChildNodes.GetEnumerator();
                int takeOffIndex = 0;
                while (takeOffSetEnumerator != null && takeOffSetEnumerator.MoveNext())
                {
                    var currentNode = takeOffSetEnumerator.Current as XmlNode;
                    if (currentNode != null && currentNode.Name == "TakeOffSet")
                    {
                        // The counter advances only on TakeOffSet children, so whitespace,
                        // comments or other elements between them never use up a number: the first
                        // set gets TakeOff1 and the third gets TakeOff3.
                        takeOffIndex++;
                        var newNode = CreateElementWithValue(source, "ReferenceName", "TakeOff" + takeOffIndex);
                        var takeOffNode = FindNode(currentNode, "TakeOff");
                        // The insert goes into the set's own children, so the TakeOffSets child
                        // list being enumerated does not change.
                        currentNode.InsertBefore(newNode, takeOffNode);
                    }
                }
            }
        }

        private XmlNode FindNode(XmlNode source, string targetName)
        {
            IEnumerator childEnumerator = source.ChildNodes.GetEnumerator();

            while (childEnumerator != null && childEnumerator.MoveNext())
            {
                var currentNode = childEnumerator.Current as XmlNode;
                if (currentNode != null && currentNode.Name == targetName)
                {
                    return currentNode;
                }
            }
            // A TakeOffSet without a TakeOff child stops the whole migration with this exception.
            throw new ExpertEstimationException("could not find node [{0}]".FormatWith(targetName));
        }

        private XmlElement CreateElementWithValue(XmlDocument source, string nodeName, string nodeValue)
        {
            var newElement = source.CreateElement(nodeName, Namespace);
            newElement.InnerText = nodeValue;
            return newElement;
        }

        #endregion
    }
}
