/*
 * Interface exposing Text, a CanPrint check and a Print action.
 */
namespace BelnoRen.Printing
{
    public interface IPrintable
    {
        bool CanPrint();
        string Text { get; }
        void Print();
    }
}
