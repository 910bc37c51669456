/*
 * Describes the help entry for the comment column of the to-do list grid. Its getters return fixed
 * values that place the entry in the to-do list area, a title built from the descriptions of its
 * target and element type, and links to the other to-do list entries. The class keeps no fields,
 * so every property is recomputed on each read and the properties can be read in any order.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ToDoList
{
    public class ToDoListCommentSavvyHelpItem : ISavvyHelpItem
    {
        /// <inheritdoc />
        public string Content
        {
            get
            {
                return ToDoListSavvyDescriptions.Comments;
            }
        }

        /// <inheritdoc />
        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.ToDoListComment;
            }
        }

        /// <inheritdoc />
        public SavvyHelpElementType ElementType
        {
            get
            {
                return SavvyHelpElementType.GridColumn;
            }
        }

        /// <inheritdoc />
        public SavvyHelpArea Area
        {
            get
            {
                return SavvyHelpArea.ToDoList;
            }
        }

        /// <inheritdoc />
        public string Title
        {
            get
            {
                // The text of Target comes first and the text of ElementType second, so if those
                // descriptions were "A" and "B" the title would read "A B:"; changing either enum
                // value changes the title.
                return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
            }
        }

        /// <inheritdoc />
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // A new list is built on every read, so a caller can change what it gets back
                // without affecting later reads. It holds eight targets, wrapped one by one in
                // RelatedSavvyHelpTarget in the order written, and leaves out this entry's own
                // target.
                return new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.ToDoListDateEntered,
                    SavvyHelpTarget.ToDoListDescription,
                    SavvyHelpTarget.ToDoListEnteredBy,
                    SavvyHelpTarget.ToDoListRequiredByDate,
                    SavvyHelpTarget.ToDoListCompletionDate,
                    SavvyHelpTarget.ToDoListResponsibility,
                    SavvyHelpTarget.ToDoListPriority,
                    SavvyHelpTarget.ToDoListWindow
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        /// <inheritdoc />
        public string HelpFilePage
        {
            get
            {
                // The to-do list page is returned as a bare file name.
                return "ToDoList.htm";
            }
        }
    }
}
