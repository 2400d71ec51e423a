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
