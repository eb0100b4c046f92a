/*
 * Defines messenger messages that carry a Realm object and announce that it was created, updated
 * or deleted. Each message holds the sender and the affected entity; the services above publish
 * CreateMessage once for each model they store. The type parameter is limited to RealmObject, so
 * only stored models can be sent.
 */
using MvvmCross.Plugin.Messenger;
using Realms;

namespace MelvaDex.Core.Services.Messages
{
    public class CreateMessage<T> : MvxMessage where T : RealmObject
    {
        public T Entity { get; set; }
        public CreateMessage(object sender, T entity) : base(sender)
        {
            Entity = entity;
        }
    }

    public class UpdateMessage<T> : MvxMessage where T : RealmObject
    {
        public T Entity { get; set; }
        public UpdateMessage(object sender, T entity) : base(sender)
        {
            Entity = entity;
        }
    }

    public class DeleteMessage<T> : MvxMessage where T : RealmObject
    {
        public T Entity { get; set; }
        public DeleteMessage(object sender, T entity) : base(sender)
        {
            Entity = entity;
        }
    }
}
