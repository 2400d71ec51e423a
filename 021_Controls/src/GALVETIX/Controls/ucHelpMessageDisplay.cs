/*
 * Shows a title and a read-only message in a modal window: ucHelpMessageDisplay_Show fills the
 * label and text box and then hands this control to NsModalManager, and the OK button's handler
 * closes the window through the same manager.
 */
using GrapeCity.Win.Editors;
using Galvetix.Common;
using System;
using System.Windows.Forms;

namespace Galvetix.Controls
{
    public partial class ucHelpMessageDisplay : UserControl
    {


        public ucHelpMessageDisplay()
        {
            InitializeComponent();
        }

        /// <list type="">処理概要</list>
        ///  <summary>モーダル表示</summary>
        ///  <param name="parent">親フォーム</param>
        ///  <param name="title">表示タイトル</param>
        ///  <param name="content">表示内容</param>
        public void ucHelpMessageDisplay_Show(Form parent, string title, string content)
        {
            blTitle.Text = NsConvert.toString(title);
            txtMessage.InputText = NsConvert.toString(content);
            // Both texts are set before this call, so the control already holds its content when
            // the modal window opens.
            NsModalManager.Instance.OpenModalWindow(parent, this, 0f, 0f, false, null);
            return;
        }

        /// <list type="">イベントハンドラ</list>
        ///  <summary>[ＯＫ]ボタン押下</summary>
        private void btnOk_Click(object sender, EventArgs e)
        {

            NsModalManager.Instance.CloseModalWindow(true);
        }
    }
}
