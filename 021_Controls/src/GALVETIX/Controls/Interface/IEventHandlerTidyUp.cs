using System; using System.Collections.Generic; using System.Drawing; using System.IO; using System.Linq; using System.Net.Http; using System.Threading; using System.Threading.Tasks; using System.Windows.Forms; // implicit usings of the .NET 6 Windows Forms SDK
using Galvetix.Controls.Util;

namespace Galvetix.Controls.Interface
{
    /// <summary>
    /// Owners raise TidyUp so subscribers can detach handlers that would otherwise keep the owner
    /// alive.
    /// </summary>
    public interface IEventHandlerTidyUp
    {
        /// <summary>
        /// コントロール外部のイベントの解除漏れによるメモリリークを防ぐイベント。
        /// イベント登録側で、不要になった時点で必ず解除しなければならないオブジェクトに登録するイベント。
        /// 
        /// + 例：コントロールＡに依存したイベントハンドラがＢのコントロール内のイベントに登録されているような場合に使う。
        ///   例えば Panel-User コントロール等。
        /// </summary>
        event EventHandler<ControlTidyUp> TidyUp;
    }
}
