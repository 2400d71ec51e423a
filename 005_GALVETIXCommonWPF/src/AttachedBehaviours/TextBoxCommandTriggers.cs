using System.Windows;
using System.Windows.Controls;

namespace GALVETIX.Common.WPF.AttachedBehaviours
{
    /// <summary>
    /// The events that a command can be bound to.
    /// </summary>
    /// <seealso cref="MvvmTextBoxBehaviour.CommandTriggersProperty"/>
    public enum TextBoxCommandTriggers
    {
        /// <summary>
        /// None associated with this.
        /// </summary>
        None = 0,

        /// <summary>
        /// The Enter key was pressed thus committing the text.
        /// </summary>
        Enter = 1,

        /// <summary>
        /// The <see cref="TextBox"/> received focus.
        /// </summary>
        Focus = 2,

        /// <summary>
        /// The <see cref="TextBox"/> lost focus.
        /// </summary>
        Unfocus = 3,

        /// <summary>
        /// The <see cref="TextBox.Text"/> property was changed.
        /// </summary>
        TextChange = 4
    }
}
