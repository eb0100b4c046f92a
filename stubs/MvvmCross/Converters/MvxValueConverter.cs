// Stand-in for MvvmCross 8 (not served here): value converters and the registry of named converters.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MvvmCross.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    /// <summary>Values a converter returns to tell the binding to leave the target alone (UnsetValue) or to do nothing.</summary>
    public static class MvxBindingConstant
    {
        public static readonly object DoNothing = new object();
        public static readonly object UnsetValue = new object();
    }

    public abstract class MvxValueConverter : IMvxValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture) => MvxBindingConstant.UnsetValue;

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => MvxBindingConstant.UnsetValue;
    }

    /// <summary>A value that is not a TFrom (or a TTo going back) gives UnsetValue; null passes where the type allows it.</summary>
    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => TryCast(value, out TFrom from) ? Convert(from, targetType, parameter, culture) : MvxBindingConstant.UnsetValue;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => TryCast(value, out TTo to) ? ConvertBack(to, targetType, parameter, culture) : MvxBindingConstant.UnsetValue;

        private static bool TryCast<T>(object value, out T result)
        {
            result = value is T typed ? typed : default;
            return value is T || (value == null && default(T) == null);
        }

        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();

        protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    public interface IMvxValueConverterRegistry
    {
        void AddOrOverwrite(string name, IMvxValueConverter converter);

        /// <summary>The converter registered under the name, or null.</summary>
        IMvxValueConverter Find(string name);
    }

    public class MvxValueConverterRegistry : IMvxValueConverterRegistry
    {
        private readonly Dictionary<string, IMvxValueConverter> converters = new Dictionary<string, IMvxValueConverter>();

        public void AddOrOverwrite(string name, IMvxValueConverter converter)
        {
            lock (converters)
                converters[name] = converter;
        }

        public IMvxValueConverter Find(string name)
        {
            lock (converters)
                return converters.TryGetValue(name, out var converter) ? converter : null;
        }
    }
}
