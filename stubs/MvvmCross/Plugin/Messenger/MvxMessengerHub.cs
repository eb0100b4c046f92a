// Stand-in for MvvmCross 8 Messenger plugin (not served here): publish/subscribe hub with weak subscriptions kept alive by their tokens.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvvmCross.Plugin.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender) => Sender = sender;

        public object Sender { get; }
    }

    /// <summary>Disposing it ends the subscription; so does dropping it, since the hub holds the handler only weakly.</summary>
    public sealed class MvxSubscriptionToken : IDisposable
    {
        private readonly Action unsubscribe;
        private readonly object handler;

        public MvxSubscriptionToken(Guid id, Action unsubscribe, object handler)
        {
            Id = id;
            this.unsubscribe = unsubscribe;
            this.handler = handler;
        }

        public Guid Id { get; }

        public void Dispose() => unsubscribe();
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
        int CountSubscriptionsFor<TMessage>() where TMessage : MvxMessage;
    }

    /// <summary>Delivers synchronously on the publisher's thread, to subscribers of the exact message type.</summary>
    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly Dictionary<Type, Dictionary<Guid, WeakReference<Delegate>>> subscriptions = new Dictionary<Type, Dictionary<Guid, WeakReference<Delegate>>>();

        /// <summary>
        /// Subscriptions here are always weak and delivered synchronously, whereas MvvmCross's hub
        /// also takes a reference kind and a tag, and has main-thread and thread-pool variants.
        /// </summary>
        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            var id = Guid.NewGuid();
            lock (subscriptions)
            {
                if (!subscriptions.TryGetValue(typeof(TMessage), out var byId))
                    subscriptions[typeof(TMessage)] = byId = new Dictionary<Guid, WeakReference<Delegate>>();
                byId[id] = new WeakReference<Delegate>(deliveryAction);
            }
            // No MvxSubscriberChangeMessage is published when subscriptions are added or removed,
            // unlike MvvmCross's hub.
            return new MvxSubscriptionToken(id, () => Remove(typeof(TMessage), id), deliveryAction);
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage => Remove(typeof(TMessage), token.Id);

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            List<Action<TMessage>> actions;
            lock (subscriptions)
            {
                if (!subscriptions.TryGetValue(typeof(TMessage), out var byId))
                    return;
                Purge(byId);
                actions = byId.Values.Select(w => w.TryGetTarget(out var d) ? (Action<TMessage>)d : null).Where(a => a != null).ToList();
            }
            foreach (var action in actions)
                action(message);
        }

        public int CountSubscriptionsFor<TMessage>() where TMessage : MvxMessage
        {
            lock (subscriptions)
            {
                if (!subscriptions.TryGetValue(typeof(TMessage), out var byId))
                    return 0;
                Purge(byId);
                return byId.Count;
            }
        }

        private void Remove(Type messageType, Guid id)
        {
            lock (subscriptions)
                if (subscriptions.TryGetValue(messageType, out var byId))
                    byId.Remove(id);
        }

        private static void Purge(Dictionary<Guid, WeakReference<Delegate>> byId)
        {
            foreach (var dead in byId.Where(p => !p.Value.TryGetTarget(out _)).Select(p => p.Key).ToList())
                byId.Remove(dead);
        }
    }
}
