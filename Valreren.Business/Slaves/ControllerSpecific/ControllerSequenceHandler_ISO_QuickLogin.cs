/*
 * Builds this handler's command sequence: the HDR variant queues a single standard telegram
 * produced by GenerateTel_RCDPoll, and the LDR variant throws.
 */
using System;
using Valreren.Business.Slaves.ControllerSpecific;
namespace Valreren.Business.Slaves.ControllerSpecific
{
  public class ControllerSequenceHandler_ISO_QuickLogin : ControllerCommandSequenceHandler
  {

    public ControllerSequenceHandler_ISO_QuickLogin(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
      : base(owner, cc)
    {
    }

    //--------------------------------------------------------------------------
    protected override int PrepareSequenceHDR()
    {
      SequenceData.AddStandardTelegram(new SlaveRequestGenerator(GenerateTel_RCDPoll), QueuePlacement.DontCare);

      // The count is read back from SequenceData, so it includes any standard telegrams already
      // there, not only the one just added.
      return SequenceData.StandardTelegramsCount;
    }

    //--------------------------------------------------------------------------
    protected override int PrepareSequenceLDR()
    {
      // Preparing the LDR sequence with this handler always throws NotImplementedException.
      throw new NotImplementedException("LDR not supported yet");
    }
  }
}
