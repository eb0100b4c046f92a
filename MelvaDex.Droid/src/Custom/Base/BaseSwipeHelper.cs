using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;

namespace MelvaDex.Droid.Custom.Base {
    /// <summary>
    /// Swipe a row to the left to remove it: onSwiped gets the row's position in the bound list,
    /// and the drawable is drawn in the space the row uncovers. Rows cannot be dragged.
    /// </summary>
    public class BaseSwipeHelper : ItemTouchHelper.SimpleCallback {
        private readonly Action<int> onSwiped;
        private readonly Drawable icon;

        public BaseSwipeHelper(MvxRecyclerView recyclerView, Action<int> onSwiped, int drawableResId) : base(0, ItemTouchHelper.Left) {
            this.onSwiped = onSwiped;
            icon = ContextCompat.GetDrawable(recyclerView.Context, drawableResId);
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target) => false;

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction) => onSwiped(viewHolder.AdapterPosition);

        public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) {
            var row = viewHolder.ItemView;
            if (dX < 0 && icon != null) {
                // The icon sits centred in the row's height, one icon width from the right edge.
                int margin = (row.Height - icon.IntrinsicHeight) / 2;
                int right = row.Right - icon.IntrinsicWidth;
                icon.SetBounds(right - icon.IntrinsicWidth, row.Top + margin, right, row.Bottom - margin);
                icon.Draw(c);
            }
            base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
        }
    }
}
