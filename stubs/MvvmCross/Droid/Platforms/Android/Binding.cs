// Stand-in for MvvmCross 8 Android (not served here): the UI-thread dispatcher, Android binding contexts with BindingInflate, the Android target bindings and the "RGBA" colour converter.
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.Platforms.Android.Binding.Target;

namespace MvvmCross.Platforms.Android
{
    /// <summary>Runs work on the Android UI thread: at once when called there, else posted to the main looper.</summary>
    public static class MvxAndroidMainThreadDispatcher
    {
        public static bool IsOnMainThread => Looper.MainLooper.IsCurrentThread;

        public static void Run(Action action)
        {
            if (IsOnMainThread)
                action();
            else
                new Handler(Looper.MainLooper).Post(action);
        }

        public static Task<T> RunAsync<T>(Func<T> func)
        {
            if (IsOnMainThread)
                return Task.FromResult(func());
            var done = new TaskCompletionSource<T>();
            new Handler(Looper.MainLooper).Post(() =>
            {
                try
                {
                    done.SetResult(func());
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task;
        }
    }
}

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public interface IMvxLayoutInflaterHolder
    {
        LayoutInflater LayoutInflater { get; }
    }

    public class MvxSimpleLayoutInflaterHolder : IMvxLayoutInflaterHolder
    {
        public MvxSimpleLayoutInflaterHolder(LayoutInflater layoutInflater) => LayoutInflater = layoutInflater;

        public LayoutInflater LayoutInflater { get; }
    }

    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        IMvxLayoutInflaterHolder LayoutInflaterHolder { get; }
        View BindingInflate(int resourceId, ViewGroup viewGroup);
        View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot);
    }

    /// <summary>A binding context that inflates layouts with the holder's inflater (the activity's, the fragment's or the list's).</summary>
    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        public MvxAndroidBindingContext(IMvxLayoutInflaterHolder layoutInflaterHolder, object source = null) : base(source)
            => LayoutInflaterHolder = layoutInflaterHolder;

        public IMvxLayoutInflaterHolder LayoutInflaterHolder { get; }

        public View BindingInflate(int resourceId, ViewGroup viewGroup) => BindingInflate(resourceId, viewGroup, viewGroup != null);

        /// <summary>
        /// Plain inflation: unlike MvvmCross, this stub reads no MvxBind attributes from the
        /// layout, so only the bindings made in code take effect.
        /// </summary>
        public View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
            => LayoutInflaterHolder.LayoutInflater.Inflate(resourceId, viewGroup, attachToRoot);
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
            => ((IMvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup);
    }
}

namespace MvvmCross.Platforms.Android.Binding.Target
{
    public abstract class MvxAndroidTargetBinding<TTarget, TValue> : MvxConvertingTargetBinding<TTarget, TValue> where TTarget : class
    {
        protected MvxAndroidTargetBinding(TTarget target) : base(target)
        {
        }
    }

    /// <summary>"Text", two-way: the text typed into the view goes back to the source.</summary>
    internal sealed class MvxTextViewTextTargetBinding : MvxAndroidTargetBinding<TextView, string>
    {
        private bool subscribed;

        public MvxTextViewTextTargetBinding(TextView target) : base(target)
        {
        }

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override void SetValueImpl(TextView target, string value)
        {
            if (target.Text != (value ?? ""))
                target.Text = value;
        }

        public override void SubscribeToEvents()
        {
            Target.AfterTextChanged += OnAfterTextChanged;
            subscribed = true;
        }

        private void OnAfterTextChanged(object sender, AfterTextChangedEventArgs e) => FireValueChanged(Target.Text);

        protected override void Dispose(bool isDisposing)
        {
            if (subscribed)
                Target.AfterTextChanged -= OnAfterTextChanged;
            subscribed = false;
        }
    }

    /// <summary>"Checked", two-way.</summary>
    internal sealed class MvxCompoundButtonCheckedTargetBinding : MvxAndroidTargetBinding<CompoundButton, bool>
    {
        private bool subscribed;

        public MvxCompoundButtonCheckedTargetBinding(CompoundButton target) : base(target)
        {
        }

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override void SetValueImpl(CompoundButton target, bool value) => target.Checked = value;

        public override void SubscribeToEvents()
        {
            Target.CheckedChange += OnCheckedChange;
            subscribed = true;
        }

        private void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e) => FireValueChanged(e.IsChecked);

        protected override void Dispose(bool isDisposing)
        {
            if (subscribed)
                Target.CheckedChange -= OnCheckedChange;
            subscribed = false;
        }
    }

    /// <summary>"Click": a click runs the bound command, if it can execute.</summary>
    internal sealed class MvxViewClickBinding : MvxAndroidTargetBinding<View, ICommand>
    {
        private ICommand command;
        private bool subscribed;

        public MvxViewClickBinding(View target) : base(target)
        {
        }

        /// <summary>
        /// This only stores the command, unlike MvvmCross, which also sets the view's Enabled state
        /// from CanExecute and updates it on CanExecuteChanged.
        /// </summary>
        protected override void SetValueImpl(View target, ICommand value) => command = value;

        public override void SubscribeToEvents()
        {
            Target.Click += OnClick;
            subscribed = true;
        }

        private void OnClick(object sender, EventArgs e)
        {
            if (command != null && command.CanExecute(null))
                command.Execute(null);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (subscribed)
                Target.Click -= OnClick;
            subscribed = false;
        }
    }

    /// <summary>One-way targets set through a method of the view ("TextColor", "BackgroundColor", "DrawableId", "Bitmap").</summary>
    internal sealed class MvxActionTargetBinding<TTarget, TValue> : MvxAndroidTargetBinding<TTarget, TValue> where TTarget : class
    {
        private readonly Action<TTarget, TValue> set;

        public MvxActionTargetBinding(TTarget target, Action<TTarget, TValue> set) : base(target) => this.set = set;

        protected override void SetValueImpl(TTarget target, TValue value) => set(target, value);
    }

    /// <summary>"DrawableName": the drawable resource of that name.</summary>
    internal sealed class MvxImageViewDrawableNameTargetBinding : MvxAndroidTargetBinding<ImageView, string>
    {
        public MvxImageViewDrawableNameTargetBinding(ImageView target) : base(target)
        {
        }

        protected override void SetValueImpl(ImageView target, string value)
        {
            if (value == null)
                return;
            int id = target.Resources.GetIdentifier(value, "drawable", target.Context.PackageName);
            if (id == 0)
                MvxBindingLog.Warning($"no drawable named {value}");
            else
                target.SetImageResource(id);
        }
    }
}

namespace MvvmCross.Platforms.Android.Binding
{
    /// <summary>The Android targets and default target names (base of MvxAndroidSetup.FillTargetFactories).</summary>
    public static class MvxAndroidBindingBuilder
    {
        /// <summary>
        /// Registers only these targets and default names, far fewer than MvvmCross, which also has
        /// targets such as visibility and enabled state.
        /// </summary>
        public static void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<TextView>("Text", view => new MvxTextViewTextTargetBinding(view));
            registry.RegisterCustomBindingFactory<CompoundButton>("Checked", view => new MvxCompoundButtonCheckedTargetBinding(view));
            registry.RegisterCustomBindingFactory<View>("Click", view => new MvxViewClickBinding(view));
            registry.RegisterCustomBindingFactory<TextView>("TextColor", view => new MvxActionTargetBinding<TextView, Color>(view, (v, color) => v.SetTextColor(color)));
            registry.RegisterCustomBindingFactory<View>("BackgroundColor", view => new MvxActionTargetBinding<View, Color>(view, (v, color) => v.SetBackgroundColor(color)));
            registry.RegisterCustomBindingFactory<ImageView>("DrawableId", view => new MvxActionTargetBinding<ImageView, int>(view, (v, id) => v.SetImageResource(id)));
            registry.RegisterCustomBindingFactory<ImageView>("DrawableName", view => new MvxImageViewDrawableNameTargetBinding(view));
            registry.RegisterCustomBindingFactory<ImageView>("Bitmap", view => new MvxActionTargetBinding<ImageView, Bitmap>(view, (v, bitmap) => v.SetImageBitmap(bitmap)));

            registry.AddOrOverwriteDefaultName(typeof(TextView), "Text");
            registry.AddOrOverwriteDefaultName(typeof(Button), "Click");
            registry.AddOrOverwriteDefaultName(typeof(CompoundButton), "Checked");
            registry.AddOrOverwriteDefaultName(typeof(DroidX.RecyclerView.MvxRecyclerView), "ItemsSource");
        }
    }
}

namespace MvvmCross.Plugin.Color
{
    /// <summary>"RGBA": "#RRGGBB" or "#RRGGBBAA" to an Android colour.</summary>
    public class MvxRGBAValueConverter : MvxValueConverter<string, global::Android.Graphics.Color>
    {
        protected override global::Android.Graphics.Color Convert(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var hex = value?.TrimStart('#') ?? "";
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out var rgba))
                throw new FormatException($"Not an RGBA colour: {value}");
            if (hex.Length == 6)
                rgba = rgba << 8 | 0xFF;
            return new global::Android.Graphics.Color((int)(rgba >> 24), (int)(rgba >> 16) & 0xFF, (int)(rgba >> 8) & 0xFF, (int)rgba & 0xFF);
        }
    }
}

namespace MvvmCross.Binding.Attributes
{
    /// <summary>Marks a view property MvvmCross sets to null when bindings are cleared (imported by the app, unused).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MvxSetToNullAfterBindingAttribute : Attribute
    {
    }
}
