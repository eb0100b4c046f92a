/*
 * Fills a recycler-view cell with an InstructionViewItem's text. The setup override finds two
 * TextViews in the inflated row and binds them to the item's Title and Subtitle.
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
using MelvaDex.Droid.Custom.Base;
using MelvaDex.Droid.Views;

namespace MelvaDex.Droid.Views.Cells
{
	public class InstructionCell : BaseRecyclerViewCell
	{
		public override void OnSetupRecyclerViewCell(View root)
		{
			var title = root.FindViewById<TextView>(Resource.Id.viewCellTitle);
			var subtitle = root.FindViewById<TextView>(Resource.Id.viewCellDescription);

			var set = this.CreateBindingSet<InstructionCell, InstructionViewItem>();

			// Without For, MvvmCross binds to the TextView's default target, which is its Text.
			set.Bind(title).To(vi => vi.Title);
			set.Bind(subtitle).To(vi => vi.Subtitle);
			set.Apply();
		}
	}
}
