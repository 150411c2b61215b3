/*
 * Chooses and builds the handler object that runs one telegram sequence against a container
 * controller. Login always gets a fixed login handler. Standard and Command look up a class and
 * assembly name in the ControllerSupport configuration and create that class by reflection,
 * passing the owner and the command. A command is tried first against the controller's own
 * configuration, then against the ISO configuration when the owner is ISO treated, and is
 * otherwise finished as unsupported. A controller initialisation command is routed to the standard
 * data poll handler, with the command attached.
 */
using System;
using Valreren.Utilities;
using Valreren.Framework.TelraVik;
using Valreren.Framework.Business.Interfaces;
using Valreren.Business.Telegrams;
using Valreren.Framework.Utilities;


namespace Valreren.Business.Slaves.ControllerSpecific
{
    public class ControllerSequenceFactory
    {
        /// <summary>
        /// Returns null for sequence types not listed here.
        /// </summary>
        public static ControllerSequenceHandlerBase CreateSequenceHandler(SequenceType seq, 
                                                                         ReeferControllerType controllerType, 
                                                                         IControllerSequenceHandlerOwner owner,
                                                                         ContainerCommand cc)
        {
            switch (seq)
            {
                case SequenceType.Login:
                    return CreateLoginSequenceHandler(owner);
                case SequenceType.Standard:
                    // A standard poll passes no command, so the handler it builds has no command
                    // to report progress to.
                    return CreateStandardSequenceHandler(owner, controllerType, null);
                case SequenceType.Command:
                    return CreateCommandSequenceHandler(owner, controllerType, cc);

            }
            return null;
        }

        static ControllerSequenceHandlerBase CreateCommandSequenceHandler(IControllerSequenceHandlerOwner owner, 
                                                                  ReeferControllerType controllerType,
                                                                  ContainerCommand cc)
        {
            // ccName holds only the text for the log line, with "null" written when no command was
            // given.
            string ccName = "null";
            if (cc != null)
                ccName = cc.ToString();
            TextLog.WriteToCustomLog("CommandSequenceLog", 
                "ControllerSequenceFactory.CreateCommandSequenceHandler called with command = " +
                ccName);
            ControllerSequenceHandlerBase csh = null;
            // A null command skips every lookup and returns null without reporting anything,
            // because there is no command to finish.
            if (cc != null)
            {
               // Controller initialisation uses the standard data poll handler with the command
               // attached.
               if(cc.CommandKey == Valreren.Framework.Business.IBroker.ContainerAction.InitialiseController)
               {
                   return CreateStandardSequenceHandler(owner, controllerType, cc);
               } 
                
                TextLog.WriteToCustomLog("CommandSequenceLog", 
                    "ControllerSequenceFactory.CreateCommandSequenceHandler checking ActivationParams");
                // The configuration lookup is keyed by the controller type's enum name together
                // with the command key.
                var cp = ControllerSupport.Instance.GetCommandParams(controllerType.ToString(), cc.CommandKey);
                if (cp != null)
                {
                    // The assembly-qualified name has the form "ClassName, AssemblyName". The
                    // class needs a public constructor that takes the owner and the command in
                    // that order.
                    string typeSpec = cp.ClassName + ", " + cp.AssemblyName;
                    // Type.GetType returns null for an unknown name, and Activator.CreateInstance
                    // then throws instead of falling back.
                    Type type = System.Type.GetType(typeSpec);
                    // The as cast gives null when the created object is not a
                    // ControllerSequenceHandlerBase, and that null leads on to the ISO attempt
                    // below.
                    csh = Activator.CreateInstance(type, new object[] { owner, cc }) as ControllerSequenceHandlerBase;
                    // ccName is reused here to log the created handler rather than the command.
                    ccName = "null";
                    if (csh != null)
                        ccName = csh.ToString();
                    TextLog.WriteToCustomLog("CommandSequenceLog", 
                        "ControllerSequenceFactory.CreateCommandSequenceHandler to return " + ccName);
                   }
                
                if (csh == null)
                {
                    TextLog.WriteToCustomLog("CommandSequenceLog", 
                        "ControllerSequenceFactory.CreateCommandSequenceHandler checks if ISO treated");
                    // The ISO fallback is taken only when the owner reports itself as ISO treated.
                    // Otherwise csh stays null and the command is reported as unsupported.
                    if (owner.IsISOTreated())
                    {
                        TextLog.WriteToCustomLog("CommandSequenceLog", 
                            "ControllerSequenceFactory.CreateCommandSequenceHandler trying ISO treated");
                        // The ISO handler is tried only when the controller-specific configuration
                        // gives no handler.
                        cp = ControllerSupport.Instance.GetCommandParams("ISO", cc.CommandKey);
                        if (cp != null)
                        {
                            string typeSpec = cp.ClassName + ", " + cp.AssemblyName;
                            Type type = System.Type.GetType(typeSpec);
                            csh = Activator.CreateInstance(type, new object[] { owner, cc }) as ControllerSequenceHandlerBase;
                        }
                    }
                }
                if(csh == null)
                {
                    // The error log names the container so that the failed request can be traced
                    // to its owner.
                    TextLog.WriteErrorLog(owner.ContainerID + ": User tried to initiate an unsupported command: "
                                          + cc.CommandKey);
                   // An unsupported command is finished with errors here, so callers just get
                   // null.
                   cc.ReportFinished(CommandStatus.FinishedWithErrors, "Unsupported command: " + cc.CommandKey);
                }

            }
            return csh;
        }

        static ControllerSequenceHandlerBase CreateLoginSequenceHandler(IControllerSequenceHandlerOwner owner)
        {
            // The login handler is built directly, with no configuration lookup and no command.
            return new ControllerSequenceHandler_Login(owner, null);
        }

        /// <summary>
        /// The handler type comes from configuration per controller type. Without configuration,
        /// the ISO handler is used, and it is given the command.
        /// </summary>
        static ControllerSequenceHandlerBase CreateStandardSequenceHandler(IControllerSequenceHandlerOwner owner,
                                                                           ReeferControllerType controllerType,
                                                                           ContainerCommand cc)
        {
            ControllerSequenceHandlerBase csh = null;
            // The data poll configuration is keyed only by controller type, so every command
            // routed here gets the same handler class.
            var cp = ControllerSupport.Instance.GetDataPollParams(controllerType.ToString());
            if(cp != null)
            {
                string typeSpec = cp.ClassName + ", " + cp.AssemblyName;
                Type type = System.Type.GetType(typeSpec);
                csh = Activator.CreateInstance(type, new object[] {owner, cc}) as ControllerSequenceHandlerBase;
            }

            // This fallback also applies when the configured class exists but is not a
            // ControllerSequenceHandlerBase.
            if(csh == null)
                csh = new ControllerSequenceHandler_ISO(owner, cc);
            return csh;
        }
    }
}
