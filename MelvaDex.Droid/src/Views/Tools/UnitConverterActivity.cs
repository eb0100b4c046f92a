/*
 * Drives a portrait unit-converter screen from its view model. OnCreate looks up the views, lays
 * the operation keys out in a three-column grid, and gives each of the three selector buttons a
 * list dialog whose pick goes to a view-model setter. It then binds the input, the result and the
 * button captions to view-model properties and applies those bindings. The options menu adds a
 * Home item whose click runs the view model's home navigation command.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.BindingContext;
using MelvaDex.Core.Custom;
using MelvaDex.Core.Resources;
using MelvaDex.Core.ViewItems.UnitConverter;
using MelvaDex.Core.ViewModels.Tools.UnitConverter;
using MelvaDex.Droid.Custom;
using MelvaDex.Droid.Custom.Base;
using MelvaDex.Droid.Extensions;
using MelvaDex.Droid.Services.Dialog;
using MelvaDex.Droid.Views.Base;
using MelvaDex.Droid.Views.Cells;

namespace MelvaDex.Droid.Views.Tools
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class UnitConverterActivity : BaseToolbarActivity<UnitConverterViewModel>, IMenuItemOnMenuItemClickListener
    {
        protected override int LayoutId => Resource.Layout.activity_unit_converter;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var dialogService = new DialogService();
            var categoryButton = FindViewById<DorrerioButton>(Resource.Id.categoryButton);
            var sourceUnitButton = FindViewById<DorrerioButton>(Resource.Id.sourceUnitButton);
            var targetUnitButton = FindViewById<DorrerioButton>(Resource.Id.targetUnitButton);
            var inputTextView = FindViewById<TextView>(Resource.Id.inputTextView);
            var resultTextView = FindViewById<TextView>(Resource.Id.resultTextView);
            var rvOperations = FindViewById<MvvmCross.DroidX.RecyclerView.MvxRecyclerView>(Resource.Id.rvOperations);
            // Three spans per row, so nine operation cells, for example, fill three rows.
            rvOperations.SetLayoutManager(new GridLayoutManager(this, 3));
            rvOperations.Adapter = new BaseRecyclerViewAdapter(new UnitConverterCell(rvOperations), BindingContext);
            rvOperations.ItemTemplateId = Resource.Layout.row_unit_converter;
            // Each click builds a new dialog, so the list shows the view model's Categories as
            // they are at that moment. Cancelling runs an empty action and changes nothing.
            categoryButton.Click += (c, e) =>
            {
                var dialogListBuilder = new DialogListBuilder<UnitConverterViewItem>
                {
                    Title = ViewModel.CategoriesTitle,
                    InitValue = ViewModel.Categories,
                    SelectedAction = item => ViewModel.SetCategory(item),
                    NegativeButtonText = ViewModel.Cancel,
                    NegativeButtonAction = () => { }
                };
                dialogService.ShowListDialog(dialogListBuilder);
            };
            sourceUnitButton.Click += (c, e) =>
            {
                var dialogListBuilder = new DialogListBuilder<UnitConverterViewItem>
                {
                    Title = ViewModel.SourceUnitTitle,
                    InitValue = ViewModel.Units,
                    SelectedAction = item => ViewModel.SetSourceUnit(item),
                    NegativeButtonText = ViewModel.Cancel,
                    NegativeButtonAction = () => { }
                };
                dialogService.ShowListDialog(dialogListBuilder);
            };
            // The target picker shows the same Units list as the source picker and differs only in
            // its title and setter.
            targetUnitButton.Click += (c, e) =>
            {
                var dialogListBuilder = new DialogListBuilder<UnitConverterViewItem>
                {
                    Title = ViewModel.TargetUnitTitle,
                    InitValue = ViewModel.Units,
                    SelectedAction = item => ViewModel.SetTargetUnit(item),
                    NegativeButtonText = ViewModel.Cancel,
                    NegativeButtonAction = () => { }
                };
                dialogService.ShowListDialog(dialogListBuilder);
            };

            var bindingSet = this.CreateBindingSet<UnitConverterActivity, UnitConverterViewModel>();
            bindingSet.Bind(inputTextView).For(tv => tv.Text).To(vm => vm.Input);
            bindingSet.Bind(resultTextView).For(tv => tv.Text).To(vm => vm.Result);
            // These bind through the selected item's Text, so each button caption follows
            // whichever item the matching setter stored.
            bindingSet.Bind(categoryButton).For(btn => btn.Text).To(vm => vm.Category.Text);
            bindingSet.Bind(sourceUnitButton).For(btn => btn.Text).To(vm => vm.SourceUnit.Text);
            bindingSet.Bind(targetUnitButton).For(btn => btn.Text).To(vm => vm.TargetUnit.Text);
            bindingSet.Bind(rvOperations).For(a=> a.ItemsSource).To(vm=> vm.Operations);
            // Tapping an operation cell goes to the OperationSelected command rather than to a
            // handler in this activity.
            bindingSet.Bind(rvOperations).For(a=> a.ItemClick).To(vm=> vm.OperationSelected);
            
            // None of the bindings above take effect until Apply is called, so any new binding
            // must be added before this line.
            bindingSet.Apply();

        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Adds the Home entry tinted with the C13 colour and passes this activity in the
            // listener position, so that its clicks reach OnMenuItemClick.
            this.AddMenuItem(menu, this, "", "Home", Android.Graphics.Color.ParseColor(Colors.C13), 1);

            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Every item routed here triggers home navigation without checking which item was tapped.
        /// Returning true marks the click as handled.
        /// </summary>
        public bool OnMenuItemClick(IMenuItem item)
        {
            ViewModel.NavigateHomeSelected.Execute(null);
            return true;
        }
    }
}
