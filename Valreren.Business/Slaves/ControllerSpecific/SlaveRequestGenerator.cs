using Valreren.Business.Telegrams;
using Valreren.Framework.TelraVik;

namespace Valreren.Business.Slaves.ControllerSpecific
{
    /// <summary>
    /// Builds the next telegram of a sequence. sendTelegram false skips it; replyhandler is called
    /// with the slave's answer.
    /// </summary>
    public delegate ContainerTelegramRequest SlaveRequestGenerator(out bool sendTelegram, out SlaveReplyHandler replyhandler);

    /// <summary>
    /// Interprets one slave reply and tells the sequence how to go on.
    /// </summary>
    public delegate SequenceStatus SlaveReplyHandler(ContainerTelegramReply reply);

    /// <summary>
    /// Where SequenceData.AddStandardTelegram puts a generator; DontCare goes to the back.
    /// </summary>
    public enum QueuePlacement
    {
        Front,
        Back,
        DontCare
    }
}
