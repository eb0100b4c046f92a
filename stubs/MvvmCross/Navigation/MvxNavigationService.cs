// Stand-in for MvvmCross 8 (not served here): navigation service handing built view models to the registered view presenter.
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using MvvmCross.Presenters;

namespace MvvmCross.Presenters
{
    public interface IMvxViewPresenter
    {
        Task<bool> Show(MvxViewModelRequest request);
        Task<bool> ChangePresentation(MvxPresentationHint hint);
        Task<bool> Close(IMvxViewModel toClose);
    }
}

namespace MvvmCross.Navigation
{
    public interface IMvxNavigationService
    {
        Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel;
        Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>;
        Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter, TResult>;
        Task<bool> Navigate(Type viewModelType, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);
        Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default);
        Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result, CancellationToken cancellationToken = default);
        Task<bool> ChangePresentation(MvxPresentationHint hint, CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// Builds the view model through IoC, calls Prepare() and Prepare(parameter), awaits Initialize(), then asks the
    /// IMvxViewPresenter (resolved at each call) to show an MvxViewModelInstanceRequest. Runs on the caller's thread.
    /// </summary>
    public class MvxNavigationService : IMvxNavigationService
    {
        private static IMvxViewPresenter Presenter => Mvx.IoCProvider.Resolve<IMvxViewPresenter>();

        public Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel
            => Navigate(typeof(TViewModel), presentationBundle, cancellationToken);

        public async Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>
        {
            var viewModel = await Load(typeof(TViewModel), vm => ((IMvxViewModel<TParameter>)vm).Prepare(param));
            return await Show(viewModel, presentationBundle);
        }

        /// <summary>Completes with the result given to Close(viewModel, result); with default when the view model goes without one.</summary>
        public async Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter, TResult>
        {
            var viewModel = (IMvxViewModelResult<TResult>)await Load(typeof(TViewModel), vm => ((IMvxViewModel<TParameter>)vm).Prepare(param));
            var closeCompletionSource = new TaskCompletionSource<object>();
            viewModel.CloseCompletionSource = closeCompletionSource;
            if (!await Show(viewModel, presentationBundle))
                return default;
            try
            {
                return (TResult)await closeCompletionSource.Task;
            }
            catch (OperationCanceledException)
            {
                return default;
            }
        }

        public async Task<bool> Navigate(Type viewModelType, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            var viewModel = await Load(viewModelType, null);
            return await Show(viewModel, presentationBundle);
        }

        public Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default) => Presenter.Close(viewModel);

        /// <summary>Closes the view model and, once it is closed, hands the result to the caller awaiting its navigation.</summary>
        public async Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result, CancellationToken cancellationToken = default)
        {
            // Taken away first so that the view's destroy during the close does not cancel it.
            var closeCompletionSource = viewModel.CloseCompletionSource;
            viewModel.CloseCompletionSource = null;
            if (await Close(viewModel, cancellationToken))
            {
                closeCompletionSource?.TrySetResult(result);
                return true;
            }
            viewModel.CloseCompletionSource = closeCompletionSource;
            return false;
        }

        public Task<bool> ChangePresentation(MvxPresentationHint hint, CancellationToken cancellationToken = default) => Presenter.ChangePresentation(hint);

        private static async Task<IMvxViewModel> Load(Type viewModelType, Action<IMvxViewModel> prepareParameter)
        {
            var viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(viewModelType);
            viewModel.Prepare();
            prepareParameter?.Invoke(viewModel);
            // Initialize is awaited before the view is shown, whereas MvvmCross starts it as the
            // view model's InitializeTask and shows the view without waiting for it to finish.
            await viewModel.Initialize();
            return viewModel;
        }

        private static Task<bool> Show(IMvxViewModel viewModel, IMvxBundle presentationBundle)
        {
            var request = new MvxViewModelInstanceRequest(viewModel) { PresentationValues = presentationBundle?.Data };
            return Presenter.Show(request);
        }
    }
}
