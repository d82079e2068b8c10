/*
 * Subject contract for registering observers and calling each observer's Process on Notify.
 */
namespace LD52.Utils
{
    public interface ISubject
    {
        void Attach(IObserver observer);

        void Detach(IObserver observer);

        void Notify();
    }
}
