// Stand-in for MvvmCross 8 (not served here): bundles, presentation hints, view-model requests and the view-model loader.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.IoC;

namespace MvvmCross.ViewModels
{
    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
    }

    public class MvxBundle : IMvxBundle
    {
        public MvxBundle() : this(new Dictionary<string, string>()) { }

        public MvxBundle(IDictionary<string, string> data) => Data = data ?? new Dictionary<string, string>();

        public IDictionary<string, string> Data { get; }
    }

    public class MvxPresentationHint
    {
        public MvxPresentationHint() : this(new MvxBundle()) { }

        public MvxPresentationHint(MvxBundle body) => Body = body;

        public MvxPresentationHint(IDictionary<string, string> hints) : this(new MvxBundle(hints)) { }

        public MvxBundle Body { get; }
    }

    public class MvxViewModelRequest
    {
        public MvxViewModelRequest() { }

        public MvxViewModelRequest(Type viewModelType) => ViewModelType = viewModelType;

        public MvxViewModelRequest(Type viewModelType, IMvxBundle parameterBundle, IMvxBundle presentationBundle)
        {
            ViewModelType = viewModelType;
            ParameterValues = parameterBundle?.Data;
            PresentationValues = presentationBundle?.Data;
        }

        public Type ViewModelType { get; set; }
        public IDictionary<string, string> ParameterValues { get; set; }
        public IDictionary<string, string> PresentationValues { get; set; }
    }

    public class MvxViewModelRequest<TViewModel> : MvxViewModelRequest where TViewModel : IMvxViewModel
    {
        public MvxViewModelRequest() : base(typeof(TViewModel)) { }

        public MvxViewModelRequest(IMvxBundle parameterBundle, IMvxBundle presentationBundle)
            : base(typeof(TViewModel), parameterBundle, presentationBundle) { }
    }

    /// <summary>A request whose view model is already built (what the navigation service hands to the presenter).</summary>
    public class MvxViewModelInstanceRequest : MvxViewModelRequest
    {
        public MvxViewModelInstanceRequest(Type viewModelType) : base(viewModelType) { }

        public MvxViewModelInstanceRequest(IMvxViewModel viewModelInstance) : base(viewModelInstance.GetType())
            => ViewModelInstance = viewModelInstance;

        public IMvxViewModel ViewModelInstance { get; set; }
    }

    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState);
    }

    /// <summary>
    /// Returns the instance of an instance request, else builds the view model through IoC and runs Prepare and Initialize.
    /// </summary>
    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState)
        {
            if (request is MvxViewModelInstanceRequest instanceRequest && instanceRequest.ViewModelInstance != null)
                return instanceRequest.ViewModelInstance;

            var viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(request.ViewModelType);
            viewModel.Prepare();
            RunSynchronouslyIfDone(viewModel.Initialize());
            return viewModel;
        }

        /// <summary>
        /// Surfaces the outcome of a task that already finished; one still running is left to finish on its own
        /// (blocking on it could dead-lock a single-threaded host).
        /// </summary>
        internal static void RunSynchronouslyIfDone(Task task)
        {
            if (task.IsCompleted)
                task.GetAwaiter().GetResult();
        }
    }
}
