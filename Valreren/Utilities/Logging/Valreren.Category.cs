/*
 * Enumerates the categories in the logging namespace as a plain enum, so values count up from zero
 * in declaration order.
 */
namespace Valreren.Utilities.Logging
{
    public enum ValreRenCategory
    {
        /// <summary>
        /// General is 0, so any unassigned field of this type reads as General.
        /// </summary>
        General,
        DataEngine,
        Business,
        Monitor,
        Tcp,
        Remoting,
        Castle,
        NotifyPropertyChangedInterceptor,
        PropagateBrokerChangesInterceptor,
        MVC,
        Reflection,
        EventManager,
        Persistence,
        StandardIgnore,
        StandardRethrow,
        PLS,
        Default,
        Everything,
        System,
        Application,
        Framework,
        Domain,
        Broker,
        BusinessLogicRemoting,
        CommonAssembly,
        Loading,
        TempLog,
        Setpt,
        GMSfileProcessing,
        Unhandled,
        /// <summary>
        /// Other is the last member, numbered 30; inserting members above it renumbers those below.
        /// </summary>
        Other
    }
}
