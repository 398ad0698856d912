/*
 * Contract for executing one command passed as a single string.
 */
namespace Comm.Interfaces
{
    public interface IRuntime
    {
        void Exec(string command);
    }
}
