using System; using System.Collections.Generic; using System.Drawing; using System.IO; using System.Linq; using System.Net.Http; using System.Threading; using System.Threading.Tasks; using System.Windows.Forms; // implicit usings of the .NET 6 Windows Forms SDK
namespace Galvetix.Controls.Interface
{
    /// <summary>
    /// Lets other components forward a hover to the implementer's handler.
    /// </summary>
    public interface IMouseEnteredComponent
    {
        //マウスホーバー時に呼ばれる処理。
        //当該コンポーネントから呼ばれる可能性がある。
        public void Control_MouseEnter(object sender, EventArgs e);
    }
}
