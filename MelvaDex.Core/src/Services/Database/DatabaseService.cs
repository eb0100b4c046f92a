/*
 * Generic Realm-backed store for one model type, used as the base class by the config services. It
 * upserts, removes, finds by primary key, lists and clears, and announces creates and deletes
 * through the MvvmCross messenger. Every call opens a Realm instance on the default configuration
 * with the app's schema version.
 */
using System.Collections.Generic;
using System.Linq;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Realms;
using MelvaDex.Core.Services.Messages;

namespace MelvaDex.Core.Services.Database
{
    public class DatabaseService<T> : IDatabaseService<T> where T : RealmObject
    {
        /// <summary>
        /// Resolved when the service is constructed, so the IoC container must be ready before any
        /// service is created.
        /// </summary>
        protected readonly IMvxMessenger Messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

        public Realm GetInstance()
        {
            var config = RealmConfiguration.DefaultConfiguration;
            config.SchemaVersion = Configuration.DatabaseVersion;
            return Realm.GetInstance(config);
        }

        public void Create(T entity)
        {
            var realm = GetInstance();
            // Add with update true upserts: an entity whose primary key already exists replaces
            // the stored one.
            realm.Write(() => { realm.Add(entity, true); });

            Messenger.Publish(new CreateMessage<T>(this, entity));
        }

        public void Delete(T entity)
        {
            // Published before removal, because Realm invalidates a removed object and subscribers
            // could no longer read it.
            Messenger.Publish(new DeleteMessage<T>(this, entity));

            var realm = GetInstance();
            realm.Write(() => realm.Remove(entity));
        }

        public T Read(string id)
        {
            // Looks up by primary key and returns null when no entry has this id.
            return GetInstance().Find<T>(id);
        }

        public IList<T> Read()
        {
            return GetInstance().All<T>().ToList();
        }

        public void Clear()
        {
            var realm = GetInstance();
            realm.Write(() => realm.RemoveAll<T>());
        }

        public void Create(IEnumerable<T> entities)
        {
            var realm = GetInstance();
            realm.Write(() =>
            {
                foreach (var entity in entities)
                {
                    realm.Add(entity, true);
                    // One message per entity goes out inside the transaction, before the write
                    // commits.
                    Messenger.Publish(new CreateMessage<T>(this, entity));
                }
            });
        }
    }
}
