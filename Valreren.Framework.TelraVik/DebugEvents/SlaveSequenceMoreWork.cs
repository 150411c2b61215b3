/*
 * Adds no members to SlaveSequence, so its type alone tells it apart.
 */
namespace Valreren.Framework.TelraVik.DebugEvents  {
    public class SlaveSequenceMoreWork: SlaveSequence {
        public SlaveSequenceMoreWork() { }
        /// <summary>
        /// Passes slave and type unchanged to the base constructor.
        /// </summary>
        public SlaveSequenceMoreWork(string slave, SequenceType type) : base(slave, type) { }
    }
}
