using System.Windows.Media;
using Valreren.Framework.Business.Interfaces;

namespace WpfContainerPlan
{
    /// <summary>
    /// Colours a location's square after the state of its one or two reefers, in the order of the
    /// monitor's colour indication: license hidden, new alarm (flashing), alarm, obsolete, online,
    /// RDC data, modem missing, modem expected, neutral.
    /// </summary>
    public static class GeneralLocationRectangle
    {
        public static void DrawContainerSquare(ContainerSquare square, IReeferContainer first, IReeferContainer second,
            out bool flashing, out bool flashing2)
        {
            square.Fill = GetBrush(first, out flashing);
            // Without a second reefer the square is drawn whole, in the first one's colour.
            flashing2 = false;
            square.Fill2 = (second == null) ? null : GetBrush(second, out flashing2);
            square.Special = (first != null && first.IsSpecialReefer) || (second != null && second.IsSpecialReefer);
            square.CommandActive = (first != null && !string.IsNullOrEmpty(first.CurrentCommandString))
                || (second != null && !string.IsNullOrEmpty(second.CurrentCommandString));
            square.InvalidateVisual();
        }

        /// <summary>
        /// Draws a square outside the plan (the monitor's container details) as DrawContainerSquare
        /// does, but the parts that flash follow the caller's flash phase (flashOn: red, else
        /// yellow) instead of the plan's. The last argument is not read.
        /// </summary>
        public static void DrawContainerSquareGeneral(ContainerSquare square, IReeferContainer first, out bool flashing,
            bool flashOn, IReeferContainer second, out bool flashing2, bool notUsed)
        {
            DrawContainerSquare(square, first, second, out flashing, out flashing2);
            Brush phase = flashOn ? GraphicalSettings.FlashRed_Brush : GraphicalSettings.FlashYellow_Brush;
            if (flashing)
                square.Fill = phase;
            if (flashing2)
                square.Fill2 = phase;
        }

        static Brush GetBrush(IReeferContainer reefer, out bool flashing)
        {
            flashing = false;
            if (reefer == null)
                return GraphicalSettings.EmptyLoation_Brush;
            if (reefer.IsOnExtraPlug)
                return GraphicalSettings.HideDueToLicenseBrush;

            bool isNewAlarm, isAlarm, isPlanned, isModemMissing, shouldHaveModem, isNoController, isLOSUwithData,
                isObsolete, isRDCok, isPCTok, isNeutral, isFourpoleOK;
            reefer.GetColourIndicationInfo(out isNewAlarm, out isAlarm, out isPlanned, out isModemMissing, out shouldHaveModem,
                out isNoController, out isLOSUwithData, out isObsolete, out isRDCok, out isPCTok, out isNeutral, out isFourpoleOK);

            if (isNewAlarm)
            {
                flashing = true;
                return GraphicalSettings.GetFlashingBrush();
            }
            if (isAlarm) return GraphicalSettings.AckedAlarm_Brush;
            if (isObsolete) return GraphicalSettings.DataObsoleted_Brush;
            if (isPCTok || isFourpoleOK || isLOSUwithData) return GraphicalSettings.ReeferOK_Brush;
            if (isRDCok) return GraphicalSettings.ReeferOKbyRDC_Brush;
            if (shouldHaveModem || isNoController) return GraphicalSettings.ModemAvailable_Brush;
            return GraphicalSettings.NoModem_Brush;
        }
    }
}
