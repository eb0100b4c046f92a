/*
 * Shared base for the app's view models, holding a bindable title, localized text lookups, guarded
 * navigation helpers and close signalling. MvvmCross drives it: ViewCreated runs Setup, which
 * subclasses override to fill their texts. Each NavigateTo records its target type and drops
 * further requests for that type until ViewAppeared clears the record. ViewDestroy cancels a
 * pending CloseCompletionSource when the view is finishing. Navigation and closing go through the
 * navigation service, which is resolved from the IoC container on every access.
 */
using MvvmCross;
using MvvmCross.Localization;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Threading.Tasks;

namespace MelvaDex.Core.ViewModels.Base
{
    // BaseViewModel
    public abstract class BaseViewModel : MvxViewModel
    {
        // Field
        private string title;
        public string Title { get => title; set { title = value; RaisePropertyChanged(() => Title); } }

        // Service
        protected IMvxNavigationService NavigationService => Mvx.IoCProvider.Resolve<IMvxNavigationService>();

        // Protecting Against Fast Navigation
        private Type currentNavigation;

        // Used To Signal, When The View Model Has Closed.
        // It Is Not Complete Until The View Model Has Closed, So It Can Act As A <Task> For Other Parts Of The Application To Use.
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        /// <summary>
        /// Built with no namespace or type name, unlike NamespaceTextSource, and created anew on
        /// each read; the indexer reads through it.
        /// </summary>
        public IMvxLanguageBinder TextSource => new MvxLanguageBinder(null, null);

        // Resx Localization Plugin: https://github.com/MvvmCross/MvvmCross.Localization.Resx
        public IMvxLanguageBinder NamespaceTextSource => new MvxLanguageBinder("", GetType().Name);

        // ViewModel Life Cycle
        //  - ViewCreated, ViewAppearing, ViewAppeared, ViewDisappearing, ViewDisappeared, ViewDestroy.
        #region Life Cylce
        public override void ViewCreated()
        {
            base.ViewCreated();
            // Setup runs after the base ViewCreated; a subclass that calls base.Setup first gets
            // the localized Title and can then replace it, as InstructionViewModel does.
            Setup();
        }

        public virtual void Setup()
        {
            // The key "Title" is looked up under the concrete class name, so each subclass gets
            // its own title text without overriding Setup.
            Title = NamespaceTextSource.GetText(nameof(Title));
        }
        #endregion

        // Returns The Localized Text For The Given Key
        public string this[string index] => TextSource.GetText(index);

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Cancellation happens only when the view is really finishing and the task is still
            // pending, so callers awaiting it see a cancelled task; a task already completed keeps
            // its result.
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted
                && !CloseCompletionSource.Task.IsFaulted)
            {
                CloseCompletionSource?.TrySetCanceled();
            }
            base.ViewDestroy(viewFinishing);
        }

        // Navigation
        //  - ChangePresentation, NavigateTo, NavigateTo<>.
        #region Destination, NavigationTo
        // Protecting Against Fast Navigation
        protected Task<bool> NavigateTo<VM>(string presentationKey) where VM : BaseViewModel
        {
            // A request for the type already recorded is dropped, which stops a double tap from
            // opening the same screen twice; a different type still goes through and replaces the
            // record.
            if (currentNavigation != typeof(VM))
            {
                currentNavigation = typeof(VM);

                var bundle = new MvxBundle(new System.Collections.Generic.Dictionary<string, string>()
                {
                    {presentationKey, ""}
                });
                return NavigationService.Navigate<VM>(bundle);
            }
            // A dropped request returns null rather than a task, so a caller that awaits the
            // result has to check for null first.
            return null;
        }

        // Protecting Against Fast Navigation
        protected Task<bool> NavigateTo<VM, P>(P parameters, MvxBundle bundle = null) where VM : IMvxViewModel<P>
        {
            if (currentNavigation != typeof(VM))
            {
                currentNavigation = typeof(VM);

                return NavigationService.Navigate<VM, P>(parameters, bundle);
            }
            return null;
        }

        // Protecting Against Fast Navigation
        protected Task<R> NavigateTo<VM, P, R>(P parameters) where VM : IMvxViewModel<P, R> where R : class
        {
            if (currentNavigation != typeof(VM))
            {
                currentNavigation = typeof(VM);

                return NavigationService.Navigate<VM, P, R>(parameters);
            }
            return null;
        }

        // Protecting Against Fast Navigation
        protected Task<bool> NavigateTo<VM, P>(P parameters, string presentationKey) where VM : IMvxViewModel<P>
        {
            if (currentNavigation != typeof(VM))
            {
                currentNavigation = typeof(VM);

                var bundle = new MvxBundle(new System.Collections.Generic.Dictionary<string, string>()
                {
                    {presentationKey, ""}
                });
                return NavigationService.Navigate<VM, P>(parameters, bundle);
            }
            return null;
        }

        // Protecting Against Fast Navigation
        protected Task<bool> NavigateTo<VM>() where VM : BaseViewModel
        {
            if (currentNavigation != typeof(VM))
            {
                currentNavigation = typeof(VM);

                return NavigationService.Navigate<VM>();
            }
            return null;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Clearing the record when this view shows again, for example after returning from the
            // pushed screen, lets the same target be opened once more.
            currentNavigation = null;
        }

        public Task<bool> Close()
        {
            return NavigationService.Close(this);
        }

        public Task<bool> ChangePresentation(MvxPresentationHint hint)
        {
            return NavigationService.ChangePresentation(hint);
        }

        /// <summary>
        /// Closes the given view model, not this one, and hands the result to whoever awaited the
        /// NavigateTo overload that returns Task&lt;R&gt;.
        /// </summary>
        public Task<bool> Close<R>(IMvxViewModelResult<R> viewModel, R result) where R : class
        {
            return NavigationService.Close(viewModel, result);
        }
        #endregion
    }
}
