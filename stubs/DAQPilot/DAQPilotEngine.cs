// Stand-in for the ADLINK DAQPilot engine (adlink.daqpilot.engine.v1), the vendor library of the
// PCI-7250 digital I/O card, which no registry serves. Only the members that Valreren.Foundation.DigitalAndAnalogIO
// ADlink_PCI_7250_Interface calls. No card is present here: CreateTask fails, so the driver reports
// failure and the code's own DigitalIOdemoAndTestDriver is the working I/O path.
using System;

namespace adlink.daqpilot.engine.v1
{
    public class DAQPilotEngine
    {
        public class DAQPilotDataEventArgs : EventArgs
        {
        }

        public bool CreateTask(int taskType, int cardType, int cardIndex)
        {
            return false;
        }

        public void Config()
        {
        }

        public object Read()
        {
            return null;
        }

        public void Write(object value)
        {
        }

        public void EndTask()
        {
        }
    }
}
