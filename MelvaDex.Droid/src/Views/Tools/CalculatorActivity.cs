/*
 * Runs a calculator screen with three parts: an input field, a result label and a four-column grid
 * of operation buttons. MvvmCross binds all three to the view model, and a tap on a grid cell goes
 * to its OperationSelected command. The soft keyboard is kept hidden, so the grid is the only way
 * to type. After every text change the input's font size is reset and then shrunk until the text
 * fits.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.TextField;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MelvaDex.Core.Converters;
using MelvaDex.Core.ViewModels.Tools.Calculator;
using MelvaDex.Droid.Custom.Base;
using MelvaDex.Droid.Extensions;
using MelvaDex.Droid.Views.Base;
using MelvaDex.Droid.Views.Cells;

namespace MelvaDex.Droid.Views.Tools
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class CalculatorActivity : BaseToolbarActivity<CalculatorViewModel>, IMenuItemOnMenuItemClickListener
    {
        protected override int LayoutId => Resource.Layout.activity_calculator;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var inputEt = FindViewById<TextInputEditText>(Resource.Id.inputEt);
            var resultTv = FindViewById<TextView>(Resource.Id.resultTv);
            var operationsRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.rv);

            // Four columns, so the operation cells wrap into rows of four.
            operationsRecyclerView.SetLayoutManager(new GridLayoutManager(this, 4));
            operationsRecyclerView.Adapter = new BaseRecyclerViewAdapter(
                new CalculatorCell(operationsRecyclerView), BindingContext);

            operationsRecyclerView.ItemTemplateId = Resource.Layout.item_operation;

            // Hides the soft keyboard on every focus change, whether focus is gained or lost.
            inputEt.FocusChange += (c, e) =>
            {
                var inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                inputMethodManager?.HideSoftInputFromWindow(inputEt.WindowToken, 0);
            };

            inputEt.ShowSoftInputOnFocus = false;

            // Read once here and restored on each change, so the text can grow back after
            // characters are deleted.
            float InitTextSize = inputEt.TextSize;

            inputEt.TextChanged += (c, e) =>
            {
                inputEt.SetTextSize(Android.Util.ComplexUnitType.Px, InitTextSize);
                // Keeps the caret after the last character whenever the bound text is replaced.
                inputEt.SetSelection(inputEt.Length());

                // The 128 px margin is excluded from the usable width. When the field is not yet
                // measured (width 0) or is narrower than that, no shrinking happens.
                if (inputEt.MeasuredWidth > 128)
                {
                    int usedWidth = inputEt.MeasuredWidth - 128;

                    float textSize = inputEt.TextSize;
                    float textWidth = inputEt.Paint.MeasureText(inputEt.Text);

                    // Steps down 1 px at a time until the text fits or the size reaches 60 px. For
                    // example, a 1000 px field leaves 872 px; text measuring 900 px at 80 px
                    // shrinks until it measures 872 px or less.
                    while (textSize > 60f && textWidth > usedWidth)
                    {
                        textSize--;

                        inputEt.SetTextSize(Android.Util.ComplexUnitType.Px, textSize);
                        textWidth = inputEt.Paint.MeasureText(inputEt.Text);
                    }
                }
            };

            var set = this.CreateBindingSet<CalculatorActivity, CalculatorViewModel>();

            set.Bind(inputEt)
                .For(et => et.Text)
                .To(vm => vm.Calculator.Input)
                .WithConversion<OperatorsToTextValueConverter>();

            set.Bind(resultTv)
                .For(tv => tv.Text)
                .To(vm => vm.Calculator.Result)
                .WithConversion<StringToStringNumberValueConverter>();

            set.Bind(operationsRecyclerView)
                .For(a => a.ItemsSource)
                .To(vm => vm.Operations);

            set.Bind(operationsRecyclerView)
                .For(a => a.ItemClick)
                .To(vm => vm.OperationSelected);

            set.Apply();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Passes this activity as the listener, so a click on the item reaches
            // OnMenuItemClick.
            this.AddMenuItem(menu, this, "", "Home", Color.ParseColor(Core.Resources.Colors.C13), 1);

            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Ignores which item was clicked and always navigates home; returning true marks the click
        /// as handled.
        /// </summary>
        public bool OnMenuItemClick(IMenuItem item)
        {
            ViewModel.NavigateHomeSelected.Execute();
            return true;
        }
    }
}
