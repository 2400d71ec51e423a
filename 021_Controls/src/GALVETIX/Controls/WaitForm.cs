/*
 * A borderless wait form with a marquee progress bar runs a caller-supplied async operation once
 * it has been shown, and closes itself when the operation ends. WaitFormExecutor shows it modally,
 * so the caller waits until the form closes, then rethrows any exception the operation raised. The
 * form stores that exception in OperationException instead of letting it escape the async void
 * handler.
 */
using System; using System.Collections.Generic; using System.Drawing; using System.IO; using System.Linq; using System.Net.Http; using System.Threading; using System.Threading.Tasks; using System.Windows.Forms; // implicit usings of the .NET 6 Windows Forms SDK
using System.Runtime.CompilerServices;

namespace Galvetix.Controls
{
    /// <summary>
    /// 指定された処理の完了をユーザーに待たせるためのフォーム
    /// </summary>
    public class WaitForm : Form
    {
        /// <summary>
        /// 処理の完了待ちのメッセージ
        /// </summary>
        public string MessageText
        {
            get => this.lblMessage.Text;
            set => this.lblMessage.Text = value;
        }

        public Func<Task>? AsyncOperation { get; set; }

        public Exception? OperationException { get; private set; }

        /// <summary>
        /// WaitForm コンストラクタ
        /// </summary>
        public WaitForm()
        {
            this.InitializeComponent();

            // The operation starts on Shown rather than in the constructor, so the form is on
            // screen before the work begins.
            this.Shown += new EventHandler(this.WaitForm_Shown);
        }

        /// <summary>
        /// 引数で指定された処理を非同期に実行する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void WaitForm_Shown(object sender, EventArgs e)
        {
            try
            {
                // If no operation is set, the form closes as soon as it is shown.
                if (this.AsyncOperation != null)
                {
                    await this.AsyncOperation();
                }
            }
            catch (Exception exc)
            {
                // The exception is stored rather than rethrown, because an exception escaping an
                // async void handler would never reach ShowDialog's caller.
                this.OperationException = exc;
            }
            // 指定された処理の完了後にフォームを閉じる
            finally
            {
                // This runs on success and failure alike, which ends the modal loop in
                // ExecuteAsync.
                this.Close();
            }
        }
        private System.Windows.Forms.Panel panel1;
        private GrapeCity.Win.Bars.GcProgressBar gcProgressBar1;
        private System.Windows.Forms.Label lblMessage;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region WindowsFormsDesigner で生成されたコード

        private System.ComponentModel.IContainer? components;

        private void InitializeComponent()
        {
            panel1 = new Panel();
            gcProgressBar1 = new GrapeCity.Win.Bars.GcProgressBar();
            lblMessage = new Label();
            panel1.SuspendLayout();
            SuspendLayout();

            panel1.Anchor = AnchorStyles.None;
            panel1.BackColor = Color.White;
            panel1.Controls.Add(gcProgressBar1);
            panel1.Controls.Add(lblMessage);
            panel1.Location = new System.Drawing.Point(1, 1);
            panel1.Margin = new System.Windows.Forms.Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(316, 70);
            panel1.TabIndex = 0;

            gcProgressBar1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            gcProgressBar1.DisplayTextFormat = "";
            gcProgressBar1.Location = new System.Drawing.Point(21, 50);
            gcProgressBar1.Margin = new System.Windows.Forms.Padding(0);
            gcProgressBar1.MarqueeAnimationSpeed = 30;
            gcProgressBar1.Name = "gcProgressBar1";
            gcProgressBar1.SingleBorderColor = System.Drawing.Color.White;
            gcProgressBar1.Size = new System.Drawing.Size(282, 5);
            gcProgressBar1.Style = GrapeCity.Win.Bars.ProgressStyle.Marquee;
            gcProgressBar1.TabIndex = 1;

            lblMessage.Font = new Font("游ゴシック", 12F, FontStyle.Regular, GraphicsUnit.Point, 128);
            lblMessage.Location = new System.Drawing.Point(21, 19);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new System.Drawing.Size(282, 21);
            lblMessage.TabIndex = 0;
            lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkGray;
            ClientSize = new System.Drawing.Size(320, 74);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.None;
            Name = "WaitForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Wait...";
            panel1.ResumeLayout(false);
            ResumeLayout(false);

        #endregion WindowsFormsDesigner で生成されたコード
        }
    }


    public class WaitFormExecutor : IWaitFormExecutor
    {
        /// <summary>
        /// 非同期処理を待機するWaitFormを表示します。
        /// </summary>
        /// <param name="action"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public async Task ExecuteAsync(Func<Task> action, string message)
        {
            using (var waitForm = new WaitForm())
            {
                waitForm.MessageText = message;
                waitForm.AsyncOperation = action;

                // This blocks until the Shown handler closes the form. Meanwhile the modal message
                // loop lets that handler's await continue on the UI thread.
                waitForm.ShowDialog();

                if (waitForm.OperationException != null)
                {
                    // The operation's exception reaches the ExecuteAsync caller here, and the form
                    // is disposed as it leaves the using block.
                    throw waitForm.OperationException;
                }
            }
        }


    }
}
