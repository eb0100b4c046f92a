/*
 * Sizes each calculator grid cell to a quarter of the recycler view's width and a fifth of its
 * height, then binds its operation text view to the item's Title.
 */
using Android.Views;
using MelvaDex.Core.ViewItems;
using MelvaDex.Droid.Custom.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;

namespace MelvaDex.Droid.Views.Cells
{
    public class CalculatorCell : BaseRecyclerViewCell
    {
        private readonly MvxRecyclerView recyclerView;

        public CalculatorCell(MvxRecyclerView recyclerView)
        {
            this.recyclerView = recyclerView;
        }

        public override void OnSetupRecyclerViewCell(View root)
        {
            // Integer division of the recycler view's current size, e.g. 1080 / 4 = 270 px wide;
            // before the recycler view is laid out its Width and Height are 0, which gives a 0x0
            // cell.
            var width = recyclerView.Width / 4;
            var height = recyclerView.Height / 5;
            root.LayoutParameters.Width = width;
            root.LayoutParameters.Height = height;
            var titleTv = root.FindViewById<Android.Widget.TextView>(Resource.Id.operationTv);

            var set = this.CreateBindingSet<CalculatorCell, CalculatorViewItem>();
            set.Bind(titleTv).For(v => v.Text)
              .To((CalculatorViewItem vi) => vi.Title);
            set.Apply();
        }
    }
}
