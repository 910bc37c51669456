namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Context;

/// <summary>   Interface for ribbon action state context. </summary>
public interface IRibbonActionStateContext
{
    /// <summary>   Gets a value indicating whether a project is closing. </summary>
    /// <value> True if a project is closing, false if not. </value>
    bool AProjectIsClosing { get; }

    /// <summary>   Gets a value indicating whether a project is open. </summary>
    /// <value> True if a project is open, false if not. </value>
    bool AProjectIsOpen { get; }

    /// <summary>   Gets a value indicating whether my scope is active. </summary>
    /// <value> True if my scope is active, false if not. </value>
    bool MyScopeIsActive { get; }

    /// <summary>   Gets a value indicating whether my owner is ready. </summary>
    /// <value> True if my owner is ready, false if not. </value>
    bool MyOwnerIsReady { get; }

    /// <summary>   Gets a value indicating whether the project is locked. </summary>
    /// <value> True if the project is locked, false if not. </value>
    bool TheProjectIsLocked { get; }

    /// <summary>   Gets a value indicating whether the project was opened read only. </summary>
    /// <value> True if the project was opened read only, false if not. </value>
    bool TheProjectWasOpenedReadOnly { get; }

    /// <summary>   Gets a value indicating whether the edition is read only. </summary>
    /// <value> True if the edition is read only, false if not. </value>
    bool TheEditionIsReadOnly { get; }

    /// <summary>   Gets a value indicating whether my view model is read only. </summary>
    /// <value> True if my view model is read only, false if not. </value>
    bool MyViewModelIsReadOnly { get; }

    /// <summary>   Gets a value indicating whether the grid is being edited. </summary>
    /// <value> True if the grid is being edited, false if not. </value>
    bool TheGridIsBeingEdited { get; }

    /// <summary>   Gets a value indicating whether my scope is locked. </summary>
    /// <value> True if my scope is locked, false if not. </value>
    bool MyScopeIsLocked { get; }

    /// <summary>   Gets a value indicating whether my scope is being edited. </summary>
    /// <value> True if my scope is being edited, false if not. </value>
    bool MyScopeIsBeingEdited { get; }

    /// <summary>   Gets a value indicating whether my scope is closing. </summary>
    /// <value> True if my scope is closing, false if not. </value>
    bool MyScopeIsClosing { get; }

    /// <summary>   Gets a value indicating whether my scope is dirty. </summary>
    /// <value> True if my scope is dirty, false if not. </value>
    bool MyScopeIsDirty { get; }

    /// <summary>   Sets an initial state. </summary>
    /// <param name="aProjectIsOpen">           True to a project is open. </param>
    /// <param name="myScopeIsActive">          True to my scope is active. </param>
    /// <param name="myOwnerIsReady">           True to my owner is ready. </param>
    /// <param name="theProjectIsLocked">       True to the project is locked. </param>
    /// <param name="theProjectWasOpenedReadOnly">  True to the project was opened read only. </param>
    /// <param name="theEditionIsReadOnly">     True to the edition is read only. </param>
    /// <param name="myViewModelIsReadOnly">    True to my view model is read only. </param>
    /// <param name="theGridIsBeingEdited">     True to the grid is being edited. </param>
    /// <param name="myScopeIsLocked">          True to my scope is locked. </param>
    /// <param name="myScopeIsBeingEdited">     True to my scope is being edited. </param>
    /// <param name="myScopeIsClosing">         True to my scope is closing. </param>
    /// <param name="myScopeIsDirty">           True to my scope is dirty. </param>
    void SetInitialState(bool aProjectIsOpen = false,
                         bool myScopeIsActive = false,
                         bool myOwnerIsReady = false,
                         bool theProjectIsLocked = false,
                         bool theProjectWasOpenedReadOnly = false,
                         bool theEditionIsReadOnly = false,
                         bool myViewModelIsReadOnly = false,
                         bool theGridIsBeingEdited = false,
                         bool myScopeIsLocked = false,
                         bool myScopeIsBeingEdited = false,
                         bool myScopeIsClosing = false,
                         bool myScopeIsDirty = false);

    /// <summary>   Updates the a project is closing described by projectIsClosing. </summary>
    /// <param name="projectIsClosing"> True if project is closing, false if not. </param>
    /// <returns>   True if it succeeds, false if it fails. </returns>
    bool UpdateAProjectIsClosing(bool projectIsClosing);

    /// <summary>   Updates the a project is open described by projectIsOpen. </summary>
    /// <param name="projectIsOpen">    True if project is open, false if not. </param>
    /// <returns>   True if it succeeds, false if it fails. </returns>
    bool UpdateAProjectIsOpen(bool projectIsOpen);

    /// <summary>   Updates the my scope is active described by myScopeIsActive. </summary>
    /// <param name="myScopeIsActive">  True if my scope is active, false if not. </param>
    /// <returns>   True if it succeeds, false if it fails. </returns>
    bool UpdateMyScopeIsActive(bool myScopeIsActive);

    /// <summary>   Updates the my owner is ready. </summary>
    /// <param name="myOwnerIsReady">   True if my owner is ready, false if not. </param>
    /// <returns>   True if it succeeds, false if it fails. </returns>
    bool UpdateMyOwnerIsReady(bool myOwnerIsReady);

    /// <summary>   Updates the project is locked described by theProjectIsLocked. </summary>
    /// <param name="theProjectIsLocked">   True if the project is locked, false if not. </param>
    /// <returns>   True if it succeeds, false if it fails. </returns>
    bool UpdateTheProjectIsLocked(bool theProjectIsLocked);

    /// <summary>   Updates the project was opened read only. </summary>
    /// <param name="theProjectWasOpenedReadOnly">  True if project was opened read only. </param>
    /// <returns>   True if it succeeds, false if it fails. </returns>
    bool UpdateTheProjectWasOpenedReadOnly(bool theProjectWasOpenedReadOnly);

    /// <summary>   Updates the edition is read only described by theEditionIsReadOnly. </summary>
    /// <param name="theEditionIsReadOnly"> True if edition is read only, false if not. </param>
    /// <returns>   True if it succeeds, false if it fails. </returns>
    bool UpdateTheEditionIsReadOnly(bool theEditionIsReadOnly);

    /// <summary>   Updates the my view model is read only described by myViewModelIsReadOnly. </summary>
    /// <param name="myViewModelIsReadOnly">    True if my view model is read only, false if not. </param>
    /// <returns>   True if it succeeds, false if it fails. </returns>
    bool UpdateMyViewModelIsReadOnly(bool myViewModelIsReadOnly);

    /// <summary>   Updates the grid is being edited described by theGridIsBeingEdited. </summary>
    /// <param name="theGridIsBeingEdited"> True if the grid is being edited, false if not. </param>
    /// <returns>   True if it succeeds, false if it fails. </returns>
    bool UpdateTheGridIsBeingEdited(bool theGridIsBeingEdited);

    /// <summary>   Updates the scope is locked described by myScopeIsLocked. </summary>
    /// <param name="myScopeIsLocked">  True if my scope is locked, false if not. </param>
    /// <returns>   True if it succeeds, false if it fails. </returns>
    bool UpdateMyScopeIsLocked(bool myScopeIsLocked);

    /// <summary>   Updates the scope is being edited described by myScopeIsBeingEdited. </summary>
    /// <param name="myScopeIsBeingEdited">    True if my scope is being edited, false if not. </param>
    /// <returns>   True if it succeeds, false if it fails. </returns>
    bool UpdateMyScopeIsBeingEdited(bool myScopeIsBeingEdited);

    /// <summary>   Updates the scope is closing described by myScopeIsClosing. </summary>
    /// <param name="myScopeIsClosing"> True if my scope is closing, false if not. </param>
    /// <returns>   True if it succeeds, false if it fails. </returns>
    bool UpdateMyScopeIsClosing(bool myScopeIsClosing);

    /// <summary>
    /// Updates the my scope is dirty flag. The returned bool is the result of the update, as with
    /// the other Update methods. SetInitialState sets every flag at once, and any argument left out
    /// defaults to false. CopyContext returns a separate context, so later updates on one do not
    /// change the flags of the copy.
    /// </summary>
    bool UpdateMyScopeIsDirty(bool myScopeIsDirty);

    /// <summary>   Copies the context. </summary>
    /// <returns>   The copied context. </returns>
    IRibbonActionStateContext CopyContext();
}
