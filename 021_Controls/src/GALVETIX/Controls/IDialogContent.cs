/*
 * Lets dialog content react when its dialog is applied or cancelled.
 */
namespace GALVETIX.Controls
{
    public interface IDialogContent
    {
        void OnApply();

        void OnCancel();
    }
}
