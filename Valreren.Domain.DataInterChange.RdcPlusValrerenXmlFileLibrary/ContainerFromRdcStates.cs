/*
 * Five numbered states for a container record; new container data starts at NotVisited (0).
 */
namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
    public enum ContainerFromRdcStates
    {
        NotVisited      = 0,
        NoData          = 1,
        Confirmed       = 2,
        Updated         = 3,
        NotFound        = 4,
    }
}
