/*
 * Declares a static Enable method whose empty body makes calls change nothing.
 */
namespace MelvoTix
{
    public static class wyUpdateEnabler
    {
        public static void Enable() { }
    }
}
