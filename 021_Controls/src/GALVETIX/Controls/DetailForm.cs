/*
 * Hosts the first IDetailContent control added to it, sizes it through a ControlTidyUp helper
 * scaled by the user's layout factor, and gives focus back to the form that opened it on close.
 * Adding the content control captures it and runs TidyUp at once. Showing the form then calls the
 * content's ApplyLayout. Closing, through CloseForm or otherwise, activates the caller unless
 * SuppressCallerActivate is set.
 */
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Galvetix.Common;
using Galvetix.Common.User;
using Galvetix.Controls.Interface;
using Galvetix.Controls.Util;
using System;
using System.Windows.Forms;
using System.Collections.Generic;

#nullable disable
namespace Galvetix.Controls
{
    public class DetailForm : Form
    {
        /// <summary>
        /// The content captured from the first IDetailContent control added, and later asked to
        /// apply its layout.
        /// </summary>
        private IDetailContent _content;
        /// <summary>
        /// The same control as _content, kept as a Control so it can be removed, docked and added
        /// back.
        /// </summary>
        private Control tidyUpTarget;
        private ControlTidyUp ctu;
        /// <summary>
        /// Form to reactivate on close; stays null with the parameterless constructor, which turns
        /// off all reactivation.
        /// </summary>
        private Form caller;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 親フォームのアクティベートを抑止するかどうか（true で抑止、false で通常）。
        /// </summary>
        public bool SuppressCallerActivate { get; set; }

        public DetailForm() { }

        public DetailForm(Form parent)
        {
            caller = parent;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // Once content is set, later additions return here, including the re-add inside
            // TidyUp, so TidyUp never recurses.
            if (_content != null) return;
            if (e.Control is IDetailContent content)
            {
                _content = content;
                tidyUpTarget = e.Control;
                // Disposes any earlier helper before a new one is bound to the captured control.
                ctu?.Dispose();
                ctu = new ControlTidyUp(tidyUpTarget);
                TidyUp();
            }
        }

        //フォーム閉じる時に、前のフォームをアクティブにする
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // 呼び出し元をアクティブにする
            // FormClosed イベント内で直接 Activate/BringToFront を呼ぶと閉じているフォーム上の操作になり、
            // 期待する「呼び出し元へのフォーカス移動」が Modal のフォーカスバックで打ち消されることがある。
            // OnFormClosed は Form の破棄中に呼ばれるため、この時点で caller.Activate() を呼ぶと
            // Form の破棄と ShowDialog のフォーカスバックが競合し、意図しないウィンドウを最前面に持ってくることがある。
            // BeginInvoke でメッセージキュー処理後に実行し、破棄完了後に呼び出し元だけにフォーカスを与える。
            // ただし SuppressCallerActivate が true の場合は、アクティベートしない（開くだけ開いて閉じる等の用途）。
            if (!SuppressCallerActivate && caller != null && !caller.IsDisposed)
            {
                //フォーカスがフォーム間でで競合しルのを防ぐ
                NsModalManager.Instance.RemoveFromList(this);
                this.BeginInvoke(new Action(() =>
                {
                    caller.Activate();
                    caller.BringToFront();
                }));
            }
        }

        /// <summary>
        /// フォームを閉じます。
        /// </summary>
        /// <param name="ownerActivate">呼び出し元をアクティベートするか。false ならオーナーへのフォーカス移動を行わない（Load 内で閉じる等）。</param>
        public void CloseForm(bool ownerActivate = true)
        {
            // This activates before Close; OnFormClosed may activate again later unless
            // SuppressCallerActivate is true, and passing false here does not stop that.
            if (ownerActivate && caller != null)
            {
                caller.Activate();
            }
            this.Close();
        }

        public void TidyUp()
        {
            // Without captured content there is nothing to lay out.
            if (ctu == null) return;

            ctu.SetScaleFactor(UserSetting.LayoutScaleFactor);

            if (ctu != null)
            {
                Control tidyUpTarget = this.tidyUpTarget;
                if (tidyUpTarget != null)
                {
                    // The control is detached and undocked while the helper resizes it, so Fill
                    // docking does not fight the new sizes; it is then docked Fill and added back,
                    // and layout runs once for the batch.
                    SuspendLayout();
                    Controls.Remove(tidyUpTarget);
                    tidyUpTarget.Dock = DockStyle.None;
                    ctu.TidyUp();
                    tidyUpTarget.Dock = DockStyle.Fill;
                    Controls.Add(tidyUpTarget);
                    ResumeLayout();
                    PerformLayout();
                }

            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Runs after the form is first displayed, when the TidyUp sizing from the
            // control-added step is already in place.
            _content?.ApplyLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "DetailForm";
        }
    }
}
