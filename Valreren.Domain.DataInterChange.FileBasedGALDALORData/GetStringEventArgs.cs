/*
 * Passes a source string to event handlers and collects their answer in ResultString. ResultString
 * starts empty, so an unanswered request yields an empty string.
 */
using System;

namespace Valreren.Domain.DataInterChange.FileBasedGALDALORData
{
    public class GetStringEventArgs : EventArgs
    {
        public string SourceString { get; private set; }
        public string ResultString { get; set; }

        public GetStringEventArgs(string sourceString)
        {
            SourceString = sourceString;
            ResultString = String.Empty;
        }
    }
}
