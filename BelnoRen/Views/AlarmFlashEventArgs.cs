/*
 * Carries one System.Drawing color as event data, set by the constructor and readable or
 * replaceable afterwards through FlashColor.
 */
using System;
using System.Windows.Forms;
using System.Windows.Media;
using BaseMonitorWpfLibrary;
using Color = System.Drawing.Color;

namespace BelnoRen.Views
{
    public class AlarmFlashEventArgs : EventArgs
    {
        private Color m_flashColor;

        public AlarmFlashEventArgs(Color color)
        {
            m_flashColor = color;
        }

        public Color FlashColor
        {
            get { return m_flashColor; }
            set { m_flashColor = value; }
        }
    }
}
