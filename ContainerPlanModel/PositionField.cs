/*
 * Kinds of field in a position format; None marks an unrecognised name.
 */
namespace ContainerPlanModel
{
    public enum PositionField
    {
        None, Area, Slice, Row, Tier
    }
}
