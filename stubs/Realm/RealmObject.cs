// Replacement of Realm .NET (not served here): base class of stored objects, with the attributes the models use.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace Realms
{
    /// <summary>
    /// Base of every stored object. Like Realm's weaving, the constructor gives each null get-only
    /// IList&lt;T&gt; auto-property an empty list, so Json.NET can fill it.
    /// </summary>
    public class RealmObject
    {
        private static readonly ConcurrentDictionary<Type, FieldInfo[]> ListFields = new ConcurrentDictionary<Type, FieldInfo[]>();

        protected RealmObject()
        {
            foreach (var field in ListFields.GetOrAdd(GetType(), FindGetOnlyListFields))
            {
                if (field.GetValue(this) == null)
                    field.SetValue(this, Activator.CreateInstance(typeof(List<>).MakeGenericType(field.FieldType.GetGenericArguments())));
            }
        }

        private static FieldInfo[] FindGetOnlyListFields(Type type)
        {
            var fields = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(RealmObject); t = t.BaseType)
            {
                foreach (var property in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (property.SetMethod != null || !property.PropertyType.IsGenericType
                        || property.PropertyType.GetGenericTypeDefinition() != typeof(IList<>))
                        continue;
                    var field = t.GetField($"<{property.Name}>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (field != null)
                        fields.Add(field);
                }
            }
            return fields.ToArray();
        }
    }

    /// <summary>Marks the property whose value keys the object within its type.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }

    /// <summary>Linker hint on the device; nothing to do here.</summary>
    [AttributeUsage(AttributeTargets.All)]
    [Conditional("PRESERVE_FOR_LINKER")]
    public class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
    }
}
