/*
 * Serializable record of a user alarm or note that holds both a new and an old value for its text,
 * alarm group and alarm number, plus the origin of the entry.
 */
using System;

namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
    [System.Serializable]
    public class RdcPlusValrerenXmlFileUserAlarmOrNote
    {
        // Local fields
        private string _NewText;
        private string _OldText;
        private int _NewAlarmGroup;
        private int _NewAlarmNo;
        private int _OldAlarmGroup;
        private int _OldAlarmNo;
        private RdcDataOrigins _Origin;
        // Local properties
        public string NewText
        {
            get { return _NewText; }
            set { _NewText = value; }
        }
        public string OldText
        {
            get { return _OldText; }
            set { _OldText = value; }
        }
        public int NewAlarmGroup
        {
            get { return _NewAlarmGroup; }
            set { _NewAlarmGroup = value; }
        }
        public int NewAlarmNo
        {
            get { return _NewAlarmNo; }
            set { _NewAlarmNo = value; }
        }
        public int OldAlarmGroup
        {
            get { return _OldAlarmGroup; }
            set { _OldAlarmGroup = value; }
        }
        public int OldAlarmNo
        {
            get { return _OldAlarmNo; }
            set { _OldAlarmNo = value; }
        }
        public RdcDataOrigins Origin
        {
            get { return _Origin; }
            set { _Origin = value; }
        }
        // Constructor
        public RdcPlusValrerenXmlFileUserAlarmOrNote()
        {
            // Texts start empty rather than null.
            NewText = String.Empty;
            OldText = String.Empty;
            // -1 marks an unset group or number; it lies outside the 2 to 8 that
            // ControllerGroupName.ToAlarmGroup returns.
            NewAlarmGroup = -1;
            NewAlarmNo = -1;
            OldAlarmGroup = -1;
            OldAlarmNo = -1;
            // New entries count as coming from Valreren until the caller says otherwise.
            Origin = RdcDataOrigins.Valreren;
        }
        // Validation
        public bool Validate(bool toRdc)
        {
            // Every entry passes, in either direction.
            return true;
        }
    }
}
