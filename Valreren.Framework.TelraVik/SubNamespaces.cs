// The business layer imports these namespaces of the telegram library (PLSInterface:
// Commands; ReeferContainerBroker.TemperatureLogAndLifecycle: PlsContCommand, PLSDebugInfo, Setpoints) but uses no
// type from them: the orders it sends are in .Orders, the events it handles in .Events.
namespace Valreren.Framework.TelraVik.Commands { }
namespace Valreren.Framework.TelraVik.PlsContCommand { }
namespace Valreren.Framework.TelraVik.PLSDebugInfo { }
namespace Valreren.Framework.TelraVik.Setpoints { }
