// Stand-in for MvvmCross 8 (not served here): binding contexts and the fluent binding sets (CreateBindingSet / Bind / For / To / WithConversion / Apply).
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    /// <summary>Holds the bindings of a view; setting DataContext moves all of them onto the new source.</summary>
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
        void RegisterBinding(object target, IMvxUpdateableBinding binding);
        void ClearAllBindings();
    }

    public class MvxBindingContext : IMvxBindingContext, IDisposable
    {
        private readonly List<IMvxUpdateableBinding> bindings = new List<IMvxUpdateableBinding>();
        private object dataContext;

        public MvxBindingContext(object dataContext = null) => this.dataContext = dataContext;

        public object DataContext
        {
            get => dataContext;
            set
            {
                if (ReferenceEquals(dataContext, value))
                    return;
                dataContext = value;
                foreach (var binding in bindings.ToArray())
                    binding.DataContext = value;
            }
        }

        /// <summary>
        /// The target argument is ignored and only the binding is kept, unlike MvvmCross, which
        /// stores each binding with its target so that the bindings of one target can be cleared on
        /// their own.
        /// </summary>
        public void RegisterBinding(object target, IMvxUpdateableBinding binding) => bindings.Add(binding);

        public void ClearAllBindings()
        {
            foreach (var binding in bindings)
                binding.Dispose();
            bindings.Clear();
        }

        public void Dispose() => ClearAllBindings();
    }

    /// <summary>
    /// An empty subclass, so it behaves exactly like MvxBindingContext here, unlike MvvmCross,
    /// whose class can pass data-context changes to its bindings on a background task.
    /// </summary>
    public class MvxTaskBasedBindingContext : MvxBindingContext
    {
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TOwner, TSource> CreateBindingSet<TOwner, TSource>(this TOwner owner)
            where TOwner : class, IMvxBindingContextOwner
            => new MvxFluentBindingDescriptionSet<TOwner, TSource>(owner);
    }

    /// <summary>Collects binding descriptions; Apply creates them in the owner's binding context of that moment.</summary>
    public class MvxFluentBindingDescriptionSet<TOwner, TSource> where TOwner : class, IMvxBindingContextOwner
    {
        private readonly TOwner owner;
        private readonly List<MvxFluentBindingDescription> descriptions = new List<MvxFluentBindingDescription>();

        public MvxFluentBindingDescriptionSet(TOwner owner) => this.owner = owner;

        public MvxFluentBindingDescription<TTarget, TSource> Bind<TTarget>(TTarget target) where TTarget : class
        {
            var description = new MvxFluentBindingDescription<TTarget, TSource>(target);
            descriptions.Add(description);
            return description;
        }

        public void Apply()
        {
            foreach (var description in descriptions)
                description.Apply(owner.BindingContext);
            descriptions.Clear();
        }
    }

    public abstract class MvxFluentBindingDescription
    {
        private readonly object target;
        protected string TargetName;
        protected string SourcePath;
        protected IMvxValueConverter Converter;
        protected string ConverterName;
        protected object ConverterParameter;
        protected MvxBindingMode BindingMode;

        protected MvxFluentBindingDescription(object target) => this.target = target;

        /// <summary>"A.B.C" of x => x.A.B.C (casts ignored).</summary>
        protected static string PathOf(LambdaExpression expression)
        {
            var names = new List<string>();
            var node = expression.Body;
            while (true)
            {
                if (node is UnaryExpression unary && (node.NodeType == ExpressionType.Convert || node.NodeType == ExpressionType.ConvertChecked))
                    node = unary.Operand;
                else if (node is MemberExpression member && member.Expression != null)
                {
                    names.Insert(0, member.Member.Name);
                    node = member.Expression;
                }
                else
                    break;
            }
            if (!(node is ParameterExpression))
                throw new ArgumentException($"A property path is expected: {expression}");
            return string.Join(".", names);
        }

        internal void Apply(IMvxBindingContext context)
        {
            if (target == null)
            {
                MvxBindingLog.Warning($"the target of the binding to {SourcePath} is null");
                return;
            }
            var registry = Mvx.IoCProvider.Resolve<IMvxTargetBindingFactoryRegistry>();
            var name = TargetName ?? registry.DefaultName(target.GetType());
            if (!registry.TryCreateBinding(target, name, out var targetBinding))
            {
                MvxBindingLog.Warning($"no target {name ?? "(default)"} on {target.GetType().Name}");
                return;
            }
            var converter = Converter;
            if (converter == null && ConverterName != null)
            {
                converter = Mvx.IoCProvider.Resolve<IMvxValueConverterRegistry>().Find(ConverterName);
                if (converter == null)
                    MvxBindingLog.Warning($"no value converter named {ConverterName}");
            }
            var binding = new MvxFullBinding(targetBinding, SourcePath, converter, ConverterParameter, BindingMode);
            binding.DataContext = context.DataContext;
            context.RegisterBinding(target, binding);
        }
    }

    public class MvxFluentBindingDescription<TTarget, TSource> : MvxFluentBindingDescription where TTarget : class
    {
        public MvxFluentBindingDescription(TTarget target) : base(target)
        {
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName)
        {
            TargetName = targetPropertyName;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetPropertyPath)
        {
            TargetName = PathOf(targetPropertyPath);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePropertyPath)
        {
            SourcePath = sourcePropertyPath;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
        {
            SourcePath = PathOf(sourceProperty);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To<TSource2>(Expression<Func<TSource2, object>> sourceProperty)
        {
            SourcePath = PathOf(sourceProperty);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion<TValueConverter>(object converterParameter = null)
            where TValueConverter : IMvxValueConverter, new()
            => WithConversion(new TValueConverter(), converterParameter);

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object converterParameter = null)
        {
            Converter = converter;
            ConverterParameter = converterParameter;
            return this;
        }

        /// <summary>The converter registered under the name (IMvxValueConverterRegistry), looked up on Apply.</summary>
        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null)
        {
            ConverterName = converterName;
            ConverterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> OneWay() => WithMode(MvxBindingMode.OneWay);

        public MvxFluentBindingDescription<TTarget, TSource> TwoWay() => WithMode(MvxBindingMode.TwoWay);

        public MvxFluentBindingDescription<TTarget, TSource> OneTime() => WithMode(MvxBindingMode.OneTime);

        private MvxFluentBindingDescription<TTarget, TSource> WithMode(MvxBindingMode mode)
        {
            BindingMode = mode;
            return this;
        }
    }
}
