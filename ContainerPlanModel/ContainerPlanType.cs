/*
 * Distinguishes ship plans from terminal plans; the importer branches on this value.
 */
namespace ContainerPlanModel
{
    public enum ContainerPlanType
    {
        Ship,Terminal
    }
}
