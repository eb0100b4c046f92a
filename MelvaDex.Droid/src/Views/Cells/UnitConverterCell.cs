/*
 * Lays out one key of a unit-converter grid. The cell sizes itself from the recycler view passed
 * to its constructor and binds its label to an OperatorViewItem's Title.
 */
using System.Reactive.Disposables;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using FFImageLoading.Work;
using FFImageLoading.Svg.Platform;
using FFImageLoading.Cache;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Converters;
using MvvmCross.DroidX.RecyclerView;
using MelvaDex.Core.Converters;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewItems.UnitConverter;
using MelvaDex.Droid.Custom.Base;
using MelvaDex.Droid.Views;

namespace MelvaDex.Droid.Views.Cells
{
	public class UnitConverterCell : BaseRecyclerViewCell
	{
		MvxRecyclerView recyclerView;

		public UnitConverterCell(MvxRecyclerView recyclerView) : base()
		{
			this.recyclerView = recyclerView;
		}
		
		public override void OnSetupRecyclerViewCell(View root)
		{
			// Integer division sizes each cell for a 3-by-4 grid that fills the list. For example,
			// a 1080x1600 view yields 360x400 cells. If the view has not been laid out yet, both
			// sizes are 0.
			int viewItemWidth = recyclerView.Width / 3;
			int viewItemHeight = recyclerView.Height / 4;

			root.LayoutParameters.Width = viewItemWidth;
			root.LayoutParameters.Height = viewItemHeight;

			var mainText = root.FindViewById<TextView>(Resource.Id.unitcell_mainText);

			var set = this.CreateBindingSet<UnitConverterCell, OperatorViewItem>();

			set.Bind(mainText).To(vi => vi.Title);
			set.Apply();
		}
	}
}
