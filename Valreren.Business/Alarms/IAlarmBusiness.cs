using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.Alarms
{
    /// <summary>
    /// An alarm as the server's own code handles it: besides what clients read, its condition can
    /// be cleared and its category recalculated.
    /// </summary>
    public interface IAlarmBusiness : IAlarm
    {
        void ClearAlarmCondition();
        void CalcCategory();
    }
}
