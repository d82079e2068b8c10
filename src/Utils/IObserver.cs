/*
 * Observer contract in which Process receives the subject that called Notify.
 */
namespace LD52.Utils
{
    public interface IObserver
    {
        void Process(ISubject subject);
    }
}
