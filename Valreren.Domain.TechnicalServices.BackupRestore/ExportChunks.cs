/*
 * Defines six export chunk kinds, numbered 10 through 15.
 */
namespace Valreren.Domain.TechnicalServices.BackupRestore
{
    /// <summary>
    /// Explicit values keep each code fixed even if members are reordered.
    /// </summary>
    public enum ExportChunks
    {
        ValrerenSettings = 10,
        AlarmSettings = 11,
        ContainerPlan = 12,
        ContainerLists = 13,
        UserRoles = 14,
        UserAccounts = 15
    }
}
