// Replacement of Realm .NET (not served here): objects kept per type by primary key, saved as JSON files beside DatabasePath.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace Realms
{
    public class RealmConfiguration
    {
        private static RealmConfiguration defaultConfiguration;

        /// <summary>Set by the host and tests to the app's data folder.</summary>
        public static RealmConfiguration DefaultConfiguration
        {
            get => defaultConfiguration ?? (defaultConfiguration = new RealmConfiguration());
            set => defaultConfiguration = value;
        }

        public RealmConfiguration(string optionalPath = null)
        {
            DatabasePath = optionalPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "default.realm");
        }

        public string DatabasePath { get; }

        public ulong SchemaVersion { get; set; }
    }

    /// <summary>
    /// One open database. Instances over the same path share one in-memory store, so what is read
    /// is the stored instance; each type is loaded from disk on first use and every loaded type is
    /// saved after a Write.
    /// </summary>
    public class Realm
    {
        private static readonly object Gate = new object();
        private static readonly Dictionary<string, Dictionary<Type, List<RealmObject>>> Stores = new Dictionary<string, Dictionary<Type, List<RealmObject>>>();
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.None };

        private readonly string folder;
        private readonly Dictionary<Type, List<RealmObject>> store;

        private Realm(string path, Dictionary<Type, List<RealmObject>> store)
        {
            folder = path + ".d";
            this.store = store;
        }

        public static Realm GetInstance(RealmConfiguration config = null)
        {
            var path = Path.GetFullPath((config ?? RealmConfiguration.DefaultConfiguration).DatabasePath);
            lock (Gate)
            {
                if (!Stores.TryGetValue(path, out var store))
                    Stores[path] = store = new Dictionary<Type, List<RealmObject>>();
                return new Realm(path, store);
            }
        }

        /// <summary>Deletes the saved files and forgets the in-memory objects of that path.</summary>
        public static void DeleteRealm(RealmConfiguration config)
        {
            var path = Path.GetFullPath(config.DatabasePath);
            lock (Gate)
            {
                Stores.Remove(path);
                if (Directory.Exists(path + ".d"))
                    Directory.Delete(path + ".d", true);
            }
        }

        /// <summary>Runs the action, then saves every loaded type, so objects changed inside are kept.</summary>
        public void Write(Action action)
        {
            action();
            lock (Gate)
            {
                Directory.CreateDirectory(folder);
                foreach (var pair in store)
                    File.WriteAllText(FileOf(pair.Key), JsonConvert.SerializeObject(pair.Value, Formatting.Indented, Settings));
            }
        }

        public void Add<T>(T obj, bool update = false) where T : RealmObject
        {
            lock (Gate)
            {
                var objects = Load(obj.GetType());
                if (objects.Contains(obj))
                    return;
                var key = PrimaryKeyOf(obj.GetType());
                if (key != null)
                {
                    var value = key.GetValue(obj);
                    var index = objects.FindIndex(o => Equals(key.GetValue(o), value));
                    if (index >= 0)
                    {
                        if (!update)
                            throw new InvalidOperationException($"{obj.GetType().Name} with primary key '{value}' already exists.");
                        objects[index] = obj;
                        AddLinked(obj, update);
                        return;
                    }
                }
                objects.Add(obj);
                AddLinked(obj, update);
            }
        }

        /// <summary>As Realm does, the objects an added object holds in its lists are added too.</summary>
        private void AddLinked(RealmObject obj, bool update)
        {
            foreach (var property in obj.GetType().GetProperties())
                if (property.GetValue(obj) is IEnumerable<RealmObject> linked)
                    foreach (var item in linked)
                        Add(item, update);
        }

        public void Remove(RealmObject obj)
        {
            lock (Gate)
            {
                var objects = Load(obj.GetType());
                var key = PrimaryKeyOf(obj.GetType());
                if (!objects.Remove(obj) && key != null)
                    objects.RemoveAll(o => Equals(key.GetValue(o), key.GetValue(obj)));
            }
        }

        public void RemoveAll<T>() where T : RealmObject
        {
            lock (Gate)
                Load(typeof(T)).Clear();
        }

        /// <summary>A snapshot of the stored instances of T, for LINQ.</summary>
        public IQueryable<T> All<T>() where T : RealmObject
        {
            lock (Gate)
                return Load(typeof(T)).Cast<T>().ToList().AsQueryable();
        }

        public T Find<T>(string primaryKey) where T : RealmObject
        {
            var key = PrimaryKeyOf(typeof(T)) ?? throw new InvalidOperationException($"{typeof(T).Name} has no primary key.");
            lock (Gate)
                return (T)Load(typeof(T)).FirstOrDefault(o => Equals(key.GetValue(o), primaryKey));
        }

        private string FileOf(Type type) => Path.Combine(folder, type.FullName + ".json");

        private List<RealmObject> Load(Type type)
        {
            if (!store.TryGetValue(type, out var objects))
            {
                objects = new List<RealmObject>();
                var file = FileOf(type);
                if (File.Exists(file))
                {
                    var list = (IList)JsonConvert.DeserializeObject(File.ReadAllText(file), typeof(List<>).MakeGenericType(type), Settings);
                    objects.AddRange(list.Cast<RealmObject>());
                }
                store[type] = objects;
            }
            return objects;
        }

        private static PropertyInfo PrimaryKeyOf(Type type) =>
            type.GetProperties().FirstOrDefault(p => p.GetCustomAttribute<PrimaryKeyAttribute>() != null);
    }
}
