namespace Valreren.Business.Slaves.ControllerSpecific
{
    /// <summary>
    /// Which Carrier controllers an alarm text variant applies to; the alarm definitions name
    /// them, and Unconditional and Otherwise are the catch-alls.
    /// </summary>
    public enum CarrierAlarmTextConditions
    {
        Unconditional,
        Otherwise,
        ML1only,
        ML1_ML2only,
        ML2only,
        ML2simML1only,
        ML2inclML1sim,
        ML2ionly,
        ML2i_3only,
        ML2orOld2i_3r,
        ML3only,
        NaturaLINE,
        ThinLINE,
        ElitePrimeLIN
    }
}
