/*
 * Three layered abstract MvvmCross activity bases. The plain one inflates the layout the subclass
 * names. The typed one exposes the view model with its own type and binds the activity title to
 * it. The toolbar one installs the layout's toolbar as the action bar. Each OnCreate calls its
 * base first, so the layout exists before the title binding and before the toolbar lookup.
 */
using AndroidX.AppCompat.Widget;
using MelvaDex.Core.ViewModels.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using Android.OS;
using MvvmCross.Platforms.Android.Binding;

namespace MelvaDex.Droid.Views.Base
{
    public abstract class BaseActivity : MvxActivity
    {
        protected abstract int LayoutId { get; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(LayoutId);
        }
    }

    public abstract class BaseActivity<VM> : BaseActivity where VM : BaseViewModel
    {
        public new VM ViewModel
        {
            get => (VM)base.ViewModel;
            set => base.ViewModel = value;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            BindTitle();
        }

        private void BindTitle()
        {
            var set = this.CreateBindingSet<BaseActivity, VM>();
            // The view model's Title drives the activity title, and it keeps doing so after Apply.
            set.Bind(this).For(act => act.Title).To(vm => vm.Title);
            set.Apply();
        }
    }

    public abstract class BaseToolbarActivity<VM> : BaseActivity<VM> where VM : BaseViewModel
    {
        protected Toolbar Toolbar;
        public virtual bool IsNavigateUp => true;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetUpToolbar();
        }

        private void SetUpToolbar()
        {
            // The layout chosen by LayoutId must contain a view with the id toolbar.
            Toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(Toolbar);

            SupportActionBar.SetHomeButtonEnabled(IsNavigateUp);
            SupportActionBar.SetDisplayHomeAsUpEnabled(IsNavigateUp);
        }

        /// <summary>
        /// The toolbar up arrow goes through the same path as the Back key.
        /// </summary>
        public override bool OnSupportNavigateUp()
        {
            OnBackPressed();
            return true;
        }
    }
}
