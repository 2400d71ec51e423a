/*
 * Keeps a WebView2 at 100% zoom by resetting any zoom change and by injecting a script into each
 * new document that cancels Ctrl+wheel events.
 */
using Microsoft.Web.WebView2.WinForms;
using System.Threading.Tasks;

namespace Galvetix.Controls
{
    public static class WebView2Extensions
    {
        /// <summary>
        /// WebView2 コントロールの Ctrl＋ホイール操作をロックします。
        /// </summary>
        /// <param name="webView2">対象の WebView2 コントロール</param>
        public static async Task LockCtrlWheelSettingAsync(this WebView2 webView2)
        {
            // 初期ズーム倍率を 1 に設定
            webView2.ZoomFactor = 1.0;

            // 万が一ズーム倍率が変更された場合は、倍率を 1 に戻す
            webView2.ZoomFactorChanged += (s, e) =>
            {
                // The check stops the reset from looping, since setting ZoomFactor raises this
                // event again.
                if (webView2.ZoomFactor != 1.0)
                {
                    webView2.ZoomFactor = 1.0;
                }
            };

            // Ctrlキー押下時のホイールイベントを防ぐスクリプトをページ読み込み前に登録
            string script = @"
                window.addEventListener('wheel', function(e) {
                if (e.ctrlKey) {
                    e.preventDefault();
                }
                }, { passive: false });
            ";
            // CoreWebView2 is null until the control has been initialized, so this must run
            // afterwards; the script applies to documents created from then on, and each call adds
            // another handler and another copy of the script.
            await webView2.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync(script);
        }
    }
}
