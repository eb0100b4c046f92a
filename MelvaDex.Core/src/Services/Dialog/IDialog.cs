/*
 * Handle to one platform dialog that can be shown and dismissed.
 */
namespace MelvaDex.Core.Services.Dialog
{
    public interface IDialog
    {
        void Show();

        void Dismiss();
    }
}
