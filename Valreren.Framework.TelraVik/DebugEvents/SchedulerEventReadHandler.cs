/*
 * Handler delegate signature for events that deliver SchedulerEventArgs with their sender object.
 */
namespace Valreren.Framework.TelraVik.DebugEvents
{
    public delegate void SchedulerEventReadHandler(object sender, SchedulerEventArgs e);
}
