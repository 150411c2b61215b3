/*
 * Adds no members to SlaveSequence, so this class differs from its base only by its type.
 */
namespace Valreren.Framework.TelraVik.DebugEvents  {
    public class SlaveSequenceCompleted: SlaveSequence {
        public SlaveSequenceCompleted() { }
        public SlaveSequenceCompleted(string slave, SequenceType type) : base(slave, type) { }
    }
}
