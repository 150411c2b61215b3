/*
 * Callback type taking one boolean, enabled, and returning nothing.
 */
namespace BelnoRen.Views.PlanningDataView
{
    public delegate void LockGUI(bool enabled);
}
