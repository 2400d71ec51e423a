/*
 * Thin wrappers that show the Windows Forms save and open file dialogs and copy the chosen file
 * name into the caller's ref path only on OK. Every other dialog result collapses to Cancel. Each
 * dialog is created and disposed inside a using block, so no state is kept between calls.
 */
using System.Windows.Forms;

namespace Galvetix.Common
{
    public class NsDialog
    {
        /// <summary>
        /// プログラムで利用するファイルのパスを指定するダイアログ
        /// </summary>
        /// <param name="filter">拡張子</param>
        /// <param name="title">タイトル</param>
        /// <param name="defaultExt">規定の拡張子</param>
        /// <param name="fileName">デフォルトのパス、ファイル名</param>
        /// <param name="path">選択のパス、ファイル名</param>
        /// <returns>OK:決定、Cancel:キャンセル</returns>
        static public DialogResult ShowSavePathDialog(
                                            string filter,
                                            string title,
                                            string defaultExt,
                                            string fileName,
                                            ref string path)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                // Filter uses the standard dialog syntax of description and pattern pairs
                // separated by |; an invalid filter string makes the setter throw
                // ArgumentException before the dialog opens.
                saveFileDialog.Filter = filter;
                saveFileDialog.Title = title;
                saveFileDialog.DefaultExt = defaultExt;
                saveFileDialog.FileName = fileName;

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    path = saveFileDialog.FileName;
                    return DialogResult.OK;
                }
                else
                {
                    // path keeps whatever the caller passed in when the user does not confirm.
                    return DialogResult.Cancel;
                }
            }
        }
        
        /// <summary>
        /// プロジェクトで利用するファイルのパスを指定するダイアログ
        /// </summary>
        /// <param name="filter">拡張子</param>
        /// <param name="title">タイトル</param>
        /// <param name="defaultExt">規定の拡張子</param>
        ///<param name="path">ファイルのパス</param>
        ///<param name="fileName">デフォルトのパス、ファイル名</param>
        /// <returns>OK:決定、Cancel:キャンセル</returns>
        static public DialogResult ShowImportPathDialog(
                                            string filter,
                                            string title,
                                            string defaultExt,
                                            ref string path,
                                            string fileName="")
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = filter;
                openFileDialog.Title = title;
                openFileDialog.DefaultExt = defaultExt;
                // fileName defaults to an empty string, so the open dialog starts with no
                // preselected name unless one is given.
                openFileDialog.FileName = fileName;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    path = openFileDialog.FileName;
                    return DialogResult.OK;
                }
                else
                {
                    return DialogResult.Cancel;
                }
            }
        }
    }
}
