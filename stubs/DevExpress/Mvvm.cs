// Stands in for DevExpress.Mvvm (DevExpress WPF MVVM framework): the notification contract that
// 005's NotificationMap keeps and hides.
namespace DevExpress.Mvvm
{
    /// <summary>A shown notification; Hide removes it from the screen.</summary>
    public interface INotification
    {
        void Hide();
    }
}
