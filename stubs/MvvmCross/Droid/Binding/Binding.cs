// Stand-in for MvvmCross 8 (not served here): the binding engine: modes, target bindings and their registry, source paths observed through INotifyPropertyChanged.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Converters;
using MvvmCross.Platforms.Android;

namespace MvvmCross.Binding
{
    public enum MvxBindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneTime,
        OneWayToSource,
    }

    /// <summary>Binding problems are reported, not thrown, as MvvmCross does (Trace, "MvxBind:" prefix).</summary>
    internal static class MvxBindingLog
    {
        public static void Warning(string message) => Trace.WriteLine("MvxBind: " + message);
    }

    internal static class MvxBindingReflection
    {
        /// <summary>The public instance property of that name declared nearest to the type (a `new` property hides the base one).</summary>
        public static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var property = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0)
                    return property;
            }
            return null;
        }

        /// <summary>The value made fit for the type: null becomes the default, strings are parsed into enums, numbers converted, anything becomes a string.</summary>
        public static object MakeSafeValue(object value, Type type)
        {
            if (type == typeof(object))
                return value;
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            if (type == typeof(string))
                return value.ToString();
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (underlying.IsEnum)
                return value is string text ? Enum.Parse(underlying, text, true) : Enum.ToObject(underlying, value);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying))
                return System.Convert.ChangeType(value, underlying, CultureInfo.CurrentUICulture);
            return value;
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target
{
    public class MvxTargetChangedEventArgs : EventArgs
    {
        public MvxTargetChangedEventArgs(object value) => Value = value;

        public object Value { get; }
    }

    /// <summary>The view side of one binding: sets the view's value and reports the view's own changes.</summary>
    public interface IMvxTargetBinding : IDisposable
    {
        Type TargetValueType { get; }
        MvxBindingMode DefaultMode { get; }
        void SetValue(object value);
        void SubscribeToEvents();
        event EventHandler<MvxTargetChangedEventArgs> ValueChanged;
    }

    public abstract class MvxTargetBinding : IMvxTargetBinding
    {
        protected MvxTargetBinding(object target) => Target = target;

        protected object Target { get; }

        public abstract Type TargetValueType { get; }

        public virtual MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public abstract void SetValue(object value);

        public virtual void SubscribeToEvents()
        {
        }

        public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        protected virtual void FireValueChanged(object newValue) => ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(newValue));

        public void Dispose() => Dispose(true);

        protected virtual void Dispose(bool isDisposing)
        {
        }
    }

    /// <summary>
    /// Converts the value to TargetValueType before SetValueImpl; while SetValueImpl runs, FireValueChanged is held
    /// back so that a two-way binding does not echo the value it was just given.
    /// </summary>
    public abstract class MvxConvertingTargetBinding : MvxTargetBinding
    {
        private bool isUpdatingTarget;

        protected MvxConvertingTargetBinding(object target) : base(target)
        {
        }

        public override void SetValue(object value)
        {
            var target = Target;
            if (target == null)
                return;
            isUpdatingTarget = true;
            try
            {
                SetValueImpl(target, MvxBindingReflection.MakeSafeValue(value, TargetValueType));
            }
            finally
            {
                isUpdatingTarget = false;
            }
        }

        protected abstract void SetValueImpl(object target, object value);

        protected override void FireValueChanged(object newValue)
        {
            if (!isUpdatingTarget)
                base.FireValueChanged(newValue);
        }
    }

    public abstract class MvxConvertingTargetBinding<TTarget, TValue> : MvxConvertingTargetBinding where TTarget : class
    {
        protected MvxConvertingTargetBinding(TTarget target) : base(target)
        {
        }

        protected new TTarget Target => (TTarget)base.Target;

        public override Type TargetValueType => typeof(TValue);

        protected sealed override void SetValueImpl(object target, object value) => SetValueImpl((TTarget)target, (TValue)value);

        protected abstract void SetValueImpl(TTarget target, TValue value);
    }

    /// <summary>Any settable public property of the target, by name (one-way).</summary>
    public class MvxPropertyInfoTargetBinding : MvxConvertingTargetBinding
    {
        private readonly PropertyInfo property;

        public MvxPropertyInfoTargetBinding(object target, PropertyInfo property) : base(target) => this.property = property;

        public override Type TargetValueType => property.PropertyType;

        protected override void SetValueImpl(object target, object value)
        {
            if (property.CanWrite)
                property.SetValue(target, value);
            else
                MvxBindingLog.Warning($"{target.GetType().Name}.{property.Name} has no setter");
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxTargetBindingFactoryRegistry
    {
        /// <summary>A factory for the named target on views of the type (and its subclasses).</summary>
        void AddOrOverwrite(Type targetType, string targetName, Func<object, IMvxTargetBinding> factory);

        /// <summary>The target name used when a binding names none (e.g. TextView: "Text").</summary>
        void AddOrOverwriteDefaultName(Type targetType, string targetName);

        string DefaultName(Type targetType);

        /// <summary>A registered factory for the type or a base type first, else the public property of that name.</summary>
        bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding);
    }

    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private readonly Dictionary<(Type, string), Func<object, IMvxTargetBinding>> factories = new Dictionary<(Type, string), Func<object, IMvxTargetBinding>>();
        private readonly Dictionary<Type, string> defaultNames = new Dictionary<Type, string>();

        public void AddOrOverwrite(Type targetType, string targetName, Func<object, IMvxTargetBinding> factory) => factories[(targetType, targetName)] = factory;

        public void AddOrOverwriteDefaultName(Type targetType, string targetName) => defaultNames[targetType] = targetName;

        public string DefaultName(Type targetType)
        {
            for (var t = targetType; t != null; t = t.BaseType)
                if (defaultNames.TryGetValue(t, out var name))
                    return name;
            return null;
        }

        public bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding)
        {
            binding = null;
            if (target == null || string.IsNullOrEmpty(targetName))
                return false;
            for (var t = target.GetType(); t != null; t = t.BaseType)
                if (factories.TryGetValue((t, targetName), out var factory))
                {
                    binding = factory(target);
                    return binding != null;
                }
            var property = MvxBindingReflection.FindProperty(target.GetType(), targetName);
            if (property != null)
                binding = new MvxPropertyInfoTargetBinding(target, property);
            return binding != null;
        }
    }

    public static class MvxTargetBindingFactoryRegistryExtensions
    {
        public static void RegisterCustomBindingFactory<TView>(this IMvxTargetBindingFactoryRegistry registry, string customName, Func<TView, IMvxTargetBinding> creator)
            where TView : class
            => registry.AddOrOverwrite(typeof(TView), customName, target => creator((TView)target));
    }
}

namespace MvvmCross.Binding.Bindings
{
    /// <summary>A binding whose source is the given data context.</summary>
    public interface IMvxUpdateableBinding : IDisposable
    {
        object DataContext { get; set; }
    }

    /// <summary>
    /// Source path (e.g. "Calculator.Input") on the data context → optional converter → target binding. Each object
    /// along the path is watched through INotifyPropertyChanged; a change re-reads the path and sets the target, on the
    /// UI thread (posted there when raised elsewhere). Two-way: the target's changes are converted back and set on the
    /// last property of the path.
    /// </summary>
    public class MvxFullBinding : IMvxUpdateableBinding
    {
        private readonly IMvxTargetBinding target;
        private readonly string[] path;
        private readonly IMvxValueConverter converter;
        private readonly object converterParameter;
        private readonly MvxBindingMode mode;
        private readonly List<(INotifyPropertyChanged source, string property)> observed = new List<(INotifyPropertyChanged, string)>();
        private object dataContext;
        private bool disposed;

        public MvxFullBinding(IMvxTargetBinding target, string sourcePath, IMvxValueConverter converter, object converterParameter, MvxBindingMode mode)
        {
            this.target = target;
            // The path is split only at dots. An indexed step such as Items[0], which MvvmCross
            // parses, is looked up here as a property with that whole name, so it is never found.
            path = string.IsNullOrEmpty(sourcePath) ? new string[0] : sourcePath.Split('.');
            this.converter = converter;
            this.converterParameter = converterParameter;
            this.mode = mode == MvxBindingMode.Default ? target.DefaultMode : mode;
            target.SubscribeToEvents();
            if (this.mode == MvxBindingMode.TwoWay || this.mode == MvxBindingMode.OneWayToSource)
                target.ValueChanged += OnTargetValueChanged;
        }

        public object DataContext
        {
            get => dataContext;
            set
            {
                dataContext = value;
                Rewire();
            }
        }

        private void Rewire()
        {
            Unobserve();
            if (dataContext == null || disposed)
                return;
            if (mode == MvxBindingMode.OneWay || mode == MvxBindingMode.TwoWay)
                Observe();
            if (mode != MvxBindingMode.OneWayToSource)
                UpdateTarget();
        }

        private void Observe()
        {
            object current = dataContext;
            foreach (var name in path)
            {
                if (current == null)
                    return;
                if (current is INotifyPropertyChanged notifying)
                {
                    // The handler is attached strongly, so each source keeps this binding
                    // referenced until Unobserve runs. MvvmCross subscribes to source changes
                    // weakly.
                    notifying.PropertyChanged += OnSourcePropertyChanged;
                    lock (observed)
                        observed.Add((notifying, name));
                }
                var property = MvxBindingReflection.FindProperty(current.GetType(), name);
                current = property?.GetValue(current);
            }
        }

        private void Unobserve()
        {
            lock (observed)
            {
                foreach (var entry in observed)
                    entry.source.PropertyChanged -= OnSourcePropertyChanged;
                observed.Clear();
            }
        }

        private void OnSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            lock (observed)
                if (!observed.Exists(entry => entry.source == sender && (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == entry.property)))
                    return;
            MvxAndroidMainThreadDispatcher.Run(Rewire);
        }

        /// <summary>False when a property of the path does not exist; a null along the path gives null.</summary>
        private bool TryGetSourceValue(out object value)
        {
            value = dataContext;
            foreach (var name in path)
            {
                if (value == null)
                    return true;
                var property = MvxBindingReflection.FindProperty(value.GetType(), name);
                if (property == null)
                {
                    MvxBindingLog.Warning($"no property {name} on {value.GetType().Name}");
                    return false;
                }
                value = property.GetValue(value);
            }
            return true;
        }

        private void UpdateTarget()
        {
            try
            {
                if (!TryGetSourceValue(out var value))
                    return;
                if (converter != null)
                    value = converter.Convert(value, target.TargetValueType, converterParameter, CultureInfo.CurrentUICulture);
                if (value == MvxBindingConstant.DoNothing)
                    return;
                target.SetValue(value == MvxBindingConstant.UnsetValue ? null : value);
            }
            catch (Exception e)
            {
                MvxBindingLog.Warning($"updating the target from {string.Join(".", path)} failed: {e}");
            }
        }

        private void OnTargetValueChanged(object sender, MvxTargetChangedEventArgs e)
        {
            if (dataContext == null || path.Length == 0)
                return;
            try
            {
                object owner = dataContext;
                for (int i = 0; i < path.Length - 1 && owner != null; i++)
                    owner = MvxBindingReflection.FindProperty(owner.GetType(), path[i])?.GetValue(owner);
                var property = owner == null ? null : MvxBindingReflection.FindProperty(owner.GetType(), path[path.Length - 1]);
                if (property == null || !property.CanWrite)
                    return;
                var value = e.Value;
                if (converter != null)
                    value = converter.ConvertBack(value, property.PropertyType, converterParameter, CultureInfo.CurrentUICulture);
                if (value == MvxBindingConstant.DoNothing || value == MvxBindingConstant.UnsetValue)
                    return;
                property.SetValue(owner, MvxBindingReflection.MakeSafeValue(value, property.PropertyType));
            }
            catch (Exception ex)
            {
                MvxBindingLog.Warning($"updating {string.Join(".", path)} from the target failed: {ex}");
            }
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            Unobserve();
            target.ValueChanged -= OnTargetValueChanged;
            target.Dispose();
        }
    }
}
