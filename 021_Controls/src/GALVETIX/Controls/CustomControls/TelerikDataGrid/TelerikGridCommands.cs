/*
 * Declares shared routed UI commands for adding, editing, deleting, importing, exporting, copying
 * and reordering grid items and for cell double-clicks. They hold no logic; a view supplies the
 * behaviour through CommandBindings, and OnDoubleClickBehavior raises DoubleClickCommand. The
 * first constructor string is the Text that UI elements such as menu items can display, while the
 * name and owner type identify the command.
 */
using System.Windows.Input;

namespace GALVETIX.Controls.CustomControls.TelerikDataGrid
{
    public static class TelerikGridCommands
    {
        /// <summary>
        /// Get-only properties with initializers create each command once, so every binding and
        /// handler sees the same instance.
        /// </summary>
        public static RoutedUICommand AddItemCommand { get; } = new RoutedUICommand("Add Grid Item Command", "AddItemCommand", typeof(TelerikGridCommands));

        public static RoutedUICommand AddItemsRangeCommand { get; } = new RoutedUICommand("Add Grid Items Range Command", "AddItemsRangeCommand", typeof(TelerikGridCommands));

        public static RoutedUICommand EditItemCommand { get; } = new RoutedUICommand("Edit Grid Item Command", "EditItemCommand", typeof(TelerikGridCommands));

        public static RoutedUICommand DeleteItemCommand { get; } = new RoutedUICommand("Delete Grid Item Command", "DeleteItemCommand", typeof(TelerikGridCommands));

        public static RoutedUICommand ImportItemsCommand { get; } = new RoutedUICommand("Import Grid Items Command", "ImportItemsCommand", typeof(TelerikGridCommands));

        public static RoutedUICommand ExportItemsCommand { get; } = new RoutedUICommand("Export Grid Items Command", "ExportItemsCommand", typeof(TelerikGridCommands));

        public static RoutedUICommand DoubleClickCommand { get; } = new RoutedUICommand("Double Click Command", "DoubleClickCommand", typeof(TelerikGridCommands));

        public static RoutedUICommand CreateCopyCommand { get; } = new RoutedUICommand("Create Copy Command", "CreateCopyCommand", typeof(TelerikGridCommands));

        public static RoutedUICommand ItemMoveUpCommand { get; } = new RoutedUICommand("Move up item command", "ItemMoveUpCommand", typeof(TelerikGridCommands));

        public static RoutedUICommand ItemMoveDownCommand { get; } = new RoutedUICommand("Move down item command", "ItemMoveDownCommand", typeof(TelerikGridCommands));
    }
}
