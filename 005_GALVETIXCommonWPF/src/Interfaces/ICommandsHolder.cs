using GALVETIX.Common.WPF.ViewModel;
using System.Collections.Generic;

namespace GALVETIX.Common.WPF.Interfaces
{
    /// <summary>
    /// Hold commands list with canExecute, execute methods.
    /// </summary>
    public interface ICommandsHolder
    {
        /// <summary>
        /// Gets the commands.
        /// </summary>
        /// <value>
        /// The commands.
        /// </value>
        IEnumerable<ActionInfo> Commands { get; }
    }
}
