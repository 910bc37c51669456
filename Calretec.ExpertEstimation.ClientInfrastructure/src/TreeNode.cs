/*
 * A generic tree where each node holds a value and an ordered list of child nodes, and can list
 * every root-to-leaf path as text. Paths are built by recursion, with the text so far passed down
 * to each child.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    public class TreeNode<T>
    {
        public T Data { get; set; }

        public Collection<TreeNode<T>> Nodes { get; set; }


        public TreeNode()
        {
            Nodes = new Collection<TreeNode<T>>();
        }

        public TreeNode(T data)
        {
            Nodes = new Collection<TreeNode<T>>();
            Data = data;
        }

        public TreeNode<T> AddNode(T data)
        {
            var node = new TreeNode<T>(data);
            Nodes.Add(node);
            return node;
        }

        /// <summary>
        /// E.g. root A with children B (child C) and D gives "A/B/C" and "A/D" for separator "/"; a
        /// node with no children gives just its own text.
        /// </summary>
        public IEnumerable<string> AllPathsToString(Func<T, string> getText, string separator)
        {
            string current = getText(Data);
            if (Nodes.Count == 0)
            {
                yield return current;
            }

            foreach (TreeNode<T> n in Nodes)
            {
                foreach (string path in n.GetPathToString(current, getText, separator))
                {
                    yield return path;
                }
            }
        }

        IEnumerable<string> GetPathToString(string current, Func<T, string> GetText, string separator)
        {
            // Strings are immutable, so this extends only this call's copy; sibling paths start
            // from the parent's text.
            current += separator + GetText(Data);
            if (Nodes.Count == 0)
            {
                yield return current;
            }

            foreach (TreeNode<T> n in Nodes)
            {
                foreach (string path in n.GetPathToString(current, GetText, separator))
                {
                    yield return path;
                }
            }
        }
    }
}
