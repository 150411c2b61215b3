namespace Valreren.Domain.TechnicalServices.ActionsGeneral
{
    /// <summary>
    /// Edits go through whole ActionsGeneralCommon objects: take one from GetActionsGeneral, change
    /// it, and pass it to SetActionsGeneral. There is no per-item update.
    /// </summary>
    public interface IActionGeneralMonitor
    {
        /// <summary>
        /// Have a object that wants to change one or more values within the ActionsGeneral object(add/remove/change threshold)
        /// Gets a copy of what is there now.
        /// This can be anything. A copy has to be made or the user can
        /// change the active copy. When the update has been done, the
        /// object must be returned back with SetActionsGeneral.
        /// </summary>
        /// <returns>A typically Immutable or read copy of the actions in the system</returns>
        ActionsGeneralCommon GetActionsGeneral();
        /// <summary>
        /// Used when somebody changes one or more values within the ActionsGeneral object(add/remove/change threshold)
        /// </summary>
        /// <param name="changedObject">The changed object that should be the source</param>
        bool SetActionsGeneral(ActionsGeneralCommon changedObject);    }
}
