/*
 * Holds a set of boolean flags that describe project, scope, grid and view-model state.
 * SetInitialState assigns the flags in a single call. Each Update method changes one flag and
 * reports through its return value whether anything changed. CopyContext produces a separate
 * instance carrying the flag values.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Context
{
    public class RibbonActionStateContext : IRibbonActionStateContext
    {
        /// <summary>
        /// The properties have private setters, so outside code can change state only through
        /// SetInitialState and the Update methods.
        /// </summary>
        public bool AProjectIsClosing { get; private set; }

        public bool AProjectIsOpen { get; private set; }

        public bool MyScopeIsActive { get; private set; }

        public bool MyOwnerIsReady { get; private set; }

        public bool TheProjectIsLocked { get; private set; }

        public bool TheProjectWasOpenedReadOnly { get; private set; }

        public bool TheEditionIsReadOnly { get; private set; }

        public bool MyViewModelIsReadOnly { get; private set; }

        public bool TheGridIsBeingEdited { get; private set; }

        public bool MyScopeIsLocked { get; private set; }

        public bool MyScopeIsBeingEdited { get; private set; }

        public bool MyScopeIsClosing { get; private set; }

        public bool MyScopeIsDirty { get; private set; }

        /// <summary>
        /// Builds a new instance whose flags are assigned from this one's. Because they are bools,
        /// later updates to either object do not affect the other.
        /// </summary>
        public IRibbonActionStateContext CopyContext()
        {
            var actionStateContext = new RibbonActionStateContext
            {
                AProjectIsOpen = AProjectIsOpen,
                MyScopeIsActive = MyScopeIsActive,
                MyOwnerIsReady = MyOwnerIsReady,
                TheProjectIsLocked = TheProjectIsLocked,
                TheProjectWasOpenedReadOnly = TheProjectWasOpenedReadOnly,
                TheEditionIsReadOnly = TheEditionIsReadOnly,
                MyViewModelIsReadOnly = MyViewModelIsReadOnly,
                TheGridIsBeingEdited = TheGridIsBeingEdited,
                MyScopeIsLocked = MyScopeIsLocked,
                MyScopeIsBeingEdited = MyScopeIsBeingEdited,
                MyScopeIsClosing = MyScopeIsClosing,
                MyScopeIsDirty = MyScopeIsDirty,
            };

            return actionStateContext;
        }

        /// <summary>
        /// Every parameter defaults to false, so a call that names only some flags resets every
        /// other flag it assigns. For example, SetInitialState(aProjectIsOpen: true) leaves
        /// AProjectIsOpen as the only assigned flag that is true. Unlike the Update methods, it
        /// reports nothing about change.
        /// </summary>
        public void SetInitialState(bool aProjectIsOpen = false, bool myScopeIsActive = false, bool myOwnerIsReady = false, bool theProjectIsLocked = false, bool theProjectWasOpenedReadOnly = false, bool theEditionIsReadOnly = false, bool myViewModelIsReadOnly = false, bool theGridIsBeingEdited = false, bool myScopeIsLocked = false, bool myScopeIsBeingEdited = false, bool myScopeIsClosing = false, bool myScopeIsDirty = false)
        {
            // These assignments are independent of each other. Unlike UpdateMyScopeIsDirty,
            // passing myScopeIsDirty true here does not also set MyScopeIsBeingEdited, so pass
            // both when both should hold.
            AProjectIsOpen = aProjectIsOpen;
            MyScopeIsActive = myScopeIsActive;
            MyOwnerIsReady = myOwnerIsReady;
            TheProjectIsLocked = theProjectIsLocked;
            TheProjectWasOpenedReadOnly = theProjectWasOpenedReadOnly;
            TheEditionIsReadOnly = theEditionIsReadOnly;
            MyViewModelIsReadOnly = myViewModelIsReadOnly;
            TheGridIsBeingEdited = theGridIsBeingEdited;
            MyScopeIsLocked = myScopeIsLocked;
            MyScopeIsBeingEdited = myScopeIsBeingEdited;
            MyScopeIsClosing = myScopeIsClosing;
            MyScopeIsDirty = myScopeIsDirty;
        }

        /// <summary>
        /// Each Update method follows one pattern. When the value already matches, it returns false
        /// and leaves state alone; otherwise it stores the value and returns true, so the result
        /// tells callers whether a real change happened. For example, with AProjectIsClosing false,
        /// UpdateAProjectIsClosing(false) returns false and UpdateAProjectIsClosing(true) returns
        /// true.
        /// </summary>
        public bool UpdateAProjectIsClosing(bool projectIsClosing)
        {
            if (AProjectIsClosing == projectIsClosing)
            {
                return false;
            }

            AProjectIsClosing = projectIsClosing;
            return true;
        }

        public bool UpdateAProjectIsOpen(bool projectIsOpen)
        {
            if (AProjectIsOpen == projectIsOpen)
            {
                return false;
            }

            AProjectIsOpen = projectIsOpen;
            return true;
        }

        public bool UpdateMyScopeIsActive(bool myScopeIsActive)
        {
            if (MyScopeIsActive == myScopeIsActive)
            {
                return false;
            }

            MyScopeIsActive = myScopeIsActive;
            return true;
        }

        public bool UpdateMyOwnerIsReady(bool myOwnerIsReady)
        {
            if (MyOwnerIsReady == myOwnerIsReady)
            {
                return false;
            }

            MyOwnerIsReady = myOwnerIsReady;
            return true;
        }

        public bool UpdateTheProjectIsLocked(bool theProjectIsLocked)
        {
            if (TheProjectIsLocked == theProjectIsLocked)
            {
                return false;
            }

            TheProjectIsLocked = theProjectIsLocked;
            return true;
        }

        public bool UpdateTheEditionIsReadOnly(bool theEditionIsReadOnly)
        {
            if (TheEditionIsReadOnly == theEditionIsReadOnly)
            {
                return false;
            }

            TheEditionIsReadOnly = theEditionIsReadOnly;
            return true;
        }

        public bool UpdateTheProjectWasOpenedReadOnly(bool theProjectWasOpenedReadOnly)
        {
            if (TheProjectWasOpenedReadOnly == theProjectWasOpenedReadOnly)
            {
                return false;
            }

            TheProjectWasOpenedReadOnly = theProjectWasOpenedReadOnly;
            return true;
        }

        public bool UpdateMyViewModelIsReadOnly(bool myViewModelIsReadOnly)
        {
            if (MyViewModelIsReadOnly == myViewModelIsReadOnly)
            {
                return false;
            }

            MyViewModelIsReadOnly = myViewModelIsReadOnly;
            return true;
        }

        public bool UpdateTheGridIsBeingEdited(bool theGridIsBeingEdited)
        {
            if (TheGridIsBeingEdited == theGridIsBeingEdited)
            {
                return false;
            }

            TheGridIsBeingEdited = theGridIsBeingEdited;
            return true;
        }

        public bool UpdateMyScopeIsLocked(bool myScopeIsLocked)
        {
            if (MyScopeIsLocked == myScopeIsLocked)
            {
                return false;
            }

            MyScopeIsLocked = myScopeIsLocked;
            return true;
        }

        public bool UpdateMyScopeIsBeingEdited(bool myScopeIsBeingEdited)
        {
            if (MyScopeIsBeingEdited == myScopeIsBeingEdited)
            {
                return false;
            }

            MyScopeIsBeingEdited = myScopeIsBeingEdited;
            return true;
        }

        public bool UpdateMyScopeIsClosing(bool myScopeIsClosing)
        {
            if (MyScopeIsClosing == myScopeIsClosing)
            {
                return false;
            }

            MyScopeIsClosing = myScopeIsClosing;
            return true;
        }

        /// <summary>
        /// Marking the scope dirty also marks it as being edited, but clearing the dirty flag
        /// leaves MyScopeIsBeingEdited as it is. The return value reflects only the dirty flag. For
        /// example, starting with both flags false, UpdateMyScopeIsDirty(true) returns true and
        /// both flags end true. A following UpdateMyScopeIsDirty(false) also returns true, and
        /// being-edited stays true.
        /// </summary>
        public bool UpdateMyScopeIsDirty(bool myScopeIsDirty)
        {
            if (MyScopeIsDirty == myScopeIsDirty)
            {
                return false;
            }

            MyScopeIsDirty = myScopeIsDirty;
            if (MyScopeIsDirty)
            {
                // The nested call's own true or false result is discarded, so a scope that is
                // already being edited sees no extra effect.
                UpdateMyScopeIsBeingEdited(true);
            }

            return true;
        }
    }
}
