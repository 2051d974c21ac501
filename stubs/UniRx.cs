// Stand-in for UniRx, which no registry serves: IObservable<T> in its own namespace, the
// MessageBroker that delivers each published message to the receivers of its exact type, Where
// and Subscribe.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UniRx
{
    public interface IObservable<T>
    {
        IDisposable Subscribe(Action<T> onNext);
    }

    class Observable<T> : IObservable<T>
    {
        readonly Func<Action<T>, IDisposable> subscribe;

        public Observable(Func<Action<T>, IDisposable> subscribe)
        {
            this.subscribe = subscribe;
        }

        public IDisposable Subscribe(Action<T> onNext)
        {
            return subscribe(onNext);
        }
    }

    class Subscription : IDisposable
    {
        public Action dispose;

        public void Dispose()
        {
            dispose();
        }
    }

    public class MessageBroker
    {
        public static readonly MessageBroker Default = new MessageBroker();
        readonly List<Delegate> receivers = new List<Delegate>();

        public void Publish<T>(T message)
        {
            foreach (Action<T> receiver in receivers.Where(r => r.GetType() == typeof(Action<T>)).ToList())
                receiver(message);
        }

        public IObservable<T> Receive<T>()
        {
            return new Observable<T>(onNext =>
            {
                receivers.Add(onNext);
                // Disposing removes every registration of this same delegate, so a delegate
                // subscribed twice loses both registrations at one Dispose. In UniRx, each
                // Subscribe gets its own observer, which is removed alone.
                return new Subscription { dispose = () => receivers.RemoveAll(r => ReferenceEquals(r, onNext)) };
            });
        }
    }

    public static class ObservableExtensions
    {
        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return new Observable<T>(onNext => source.Subscribe(x =>
            {
                if (predicate(x))
                    onNext(x);
            }));
        }
    }
}
