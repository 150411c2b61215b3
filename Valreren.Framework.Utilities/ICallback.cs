namespace Valreren.Framework.Utilities
{
    /// <summary>
    /// Work that CallbackThreadPool runs on one of its threads.
    /// </summary>
    public interface ICallback
    {
        void CallbackProc();

        string ThreadName { get; }
    }
}
