/*
 * A command exposes a single parameterless Execute call returning nothing.
 */
namespace SellaLix
{
    public interface ICalletorCommand 
    {
        void Execute();
    }
}
