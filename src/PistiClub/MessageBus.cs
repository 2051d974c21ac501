/*
 * Static wrapper over UniRx's default MessageBroker that restricts publishing and subscribing to
 * PcEvent subclasses.
 */
using UniRx;

namespace PistiClub
{
    public static class MessageBus
    {
        public static void Publish<T>(T evnt) where T : PcEvent
        {
            MessageBroker.Default.Publish<T>(evnt);
        }

        public static IObservable<T> OnEvent<T>() where T : PcEvent
        {
            return MessageBroker.Default.Receive<T>();
        }
    }
}
