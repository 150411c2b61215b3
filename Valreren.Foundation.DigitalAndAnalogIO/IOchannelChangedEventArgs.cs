/*
 * Event data for a channel change; all four properties are plain settable auto-properties.
 */
using System;

namespace Valreren.Foundation.DigitalAndAnalogIO
{
    public class IOchannelChangedEventArgs : EventArgs
    {
        public String Module { get; set; }
        /// <summary>
        /// Byte limits channel numbers to 0 through 255.
        /// </summary>
        public Byte Channel { get; set; }
        public Boolean State { get; set; }
        public String ReadingAsString { get; set; }
    }
}
