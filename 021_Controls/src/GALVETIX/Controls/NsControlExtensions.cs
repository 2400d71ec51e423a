/*
 * Extension methods that store two kinds of value in a control's Tag: one item tag, and a list of
 * event tags joined with '|'. Both live in a dictionary keyed by a private enum. The setters
 * replace whatever else the Tag held with a new dictionary, while the getters treat any other Tag
 * as holding no tags. RegisterEventsToAll uses the event tags to walk a control tree depth first
 * and call each delegate whose tag a control carries.
 */
using System; using System.Collections.Generic; using System.Drawing; using System.IO; using System.Linq; using System.Net.Http; using System.Threading; using System.Threading.Tasks; // implicit usings of the .NET 6 Windows Forms SDK
using System.Windows.Forms;

namespace Galvetix.Controls
{
    /// <summary>
    /// control拡張
    /// </summary>
    public static class NsControlExtensions
    {
        // Tagの型
        private enum TagType
        {
            /// <summary>
            /// Because this enum is private, code outside this class cannot name the dictionary
            /// type or read its entries directly.
            /// </summary>
            Item,
            Events
        }

        /// <summary>
        /// 項目タグの設定
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="tag"></param>
        public static void SetItemTag(this Control ctrl,string tag)
        {
            // TagがDictionaryでなければ新規作成
            if( ctrl.Tag is not Dictionary<TagType, string>)
            {
                // Any earlier Tag value, such as a plain string, is dropped here and cannot be
                // recovered.
                ctrl.Tag = new Dictionary<TagType, string>();
            }

            // Tagに値を追加
            AddTag(TagType.Item, (Dictionary<TagType, string>)ctrl.Tag, tag);
        }

        /// <summary>
        /// イベントタグの設定
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="tag"></param>
        public static void SetEventTag(this Control ctrl, string tag)
        {
            // TagがDictionaryでなければ新規作成
            if (ctrl.Tag is not Dictionary<TagType, string>)
            {
                ctrl.Tag = new Dictionary<TagType, string>();
            }

            // Tagに値を追加
            AddTag(TagType.Events, (Dictionary<TagType, string>)ctrl.Tag, tag);
        }

        /// <summary>
        /// Dictionaryにタグを追加
        /// </summary>
        /// <param name="tagType"></param>
        /// <param name="dict"></param>
        /// <param name="tag"></param>
        private static void AddTag(TagType tagType,Dictionary<TagType,string> dict,string tag)
        {
            // Item replaces any earlier value. Events appends to the '|'-joined list unless the
            // tag already appears among the trimmed, non-blank tokens. For example, "Click|Enter"
            // plus "Enter" stays unchanged, while plus "Leave" it becomes "Click|Enter|Leave".
            switch (tagType)
            {
                // 項目Tagのため、上書き
                case TagType.Item:
                    dict[TagType.Item] = tag;
                    break;
                // イベントTag
                case TagType.Events:
                    // Tagがあり
                    if (dict.ContainsKey(TagType.Events))
                    {
                        // 代入しようとしたTagが存在しなければ
                        if (!dict[TagType.Events].Split(
                                new[] { '|' },
                                StringSplitOptions.None).Select(s => s.Trim()).Where(s => s.Length > 0)
                            .Contains(tag))
                        {
                            // 代入
                            dict[TagType.Events] = dict[TagType.Events] + '|' + tag;
                        }
                        // 既に同Tag設定済みの場合はそのまま
                    }
                    else
                    {
                        // The first event tag is stored as given, with no separator.
                        dict[TagType.Events] = tag;
                    }
                    break;
            }
        }

        /// <summary>
        /// 項目タグの取得
        /// </summary>
        /// <param name="ctrl"></param>
        /// <returns></returns>
        public static string GetItemTag(this Control ctrl)
        {
            //Dictionary以外のデータが代入されていれば無視
            if(ctrl.Tag is Dictionary<TagType,string> tagDict)
            {
                //キーが存在していれば
                if (tagDict.ContainsKey(TagType.Item))
                {

                    // 値を取得して返却
                    return tagDict[TagType.Item];
                }
            }

            // 値が存在していなければ空白
            return string.Empty;
        }


        /// <summary>
        /// イベントTagの取得
        /// </summary>
        /// <param name="ctrl">コントロール</param>
        /// <returns></returns>
        public static HashSet<string> GetEventTagSet(this Control ctrl)
        {
            //Dictionary以外のデータが代入されていれば無視
            if (ctrl.Tag is Dictionary<TagType, string> dict
                && dict.TryGetValue(TagType.Events, out string? tagValue))
            {
                //設定されているイベントタグの取得(左右空白除去し、空文字と空白排除)
                return new HashSet<string>(
                    tagValue.Split(
                        new[] { '|' },
                        StringSplitOptions.None).Select(s => s.Trim()).Where(s => s.Length > 0)
                    );
            }

            // When there is no dictionary or no event entry, the result is an empty set, so
            // callers can use Contains without a null check.
            return new HashSet<string>();
        }

        /// <summary>
        /// イベントタグを所有しているか
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="eventTag">所有イベントタグ</param>
        /// <returns></returns>
        public static bool HasEventTag(this Control ctrl, string eventTag )
        {
            // This parses the same way as GetEventTagSet without building a set. Matching is exact
            // and case-sensitive against trimmed tokens, so "click" does not match "Click".
            return
                ctrl.Tag is Dictionary<TagType, string> dict 
                && dict.TryGetValue(TagType.Events, out string? tagValue)
                && tagValue.Split(
                    new[] { '|' },
                    StringSplitOptions.None).Select(s => s.Trim()).Where(s => s.Length > 0)
                        .Contains(eventTag);
        }


        /// <summary>
        /// 再帰的にイベントタグ設定されているコントロールにイベントを登録
        /// </summary>
        /// <param name="ctrl">親コントロール</param>
        /// <param name="eventConditions">イベントタグの値とそれに対するデリゲートのリスト</param>
        public static void RegisterEventsToAll(this Control ctrl,
            List<(string eventTag, Action<Control> registerEvent)> eventConditions)
        {

            //カレントコントロールに設定しているイベントタグの取得
            HashSet<string> tagValues = ctrl.GetEventTagSet();

            // リスト分ループ
            foreach ((string eventTag, Action<Control> registerEvent) in eventConditions)
            {
                //続行するか決めるためイベントの空白チェックし、空白なら実施
                //空白、設定状態の場合にデリゲート起動
                if (string.IsNullOrEmpty(eventTag) || tagValues.Contains(eventTag))
                {
                    // An empty or null eventTag matches every control, so its delegate runs on the
                    // root and on every descendant. A control matching several entries gets each
                    // delegate once, in list order.
                    registerEvent.Invoke(ctrl);
                }
            }

            // Tag有無に関係なく、コレクションがあれば持ってるパネル等を再起処理していく
            foreach (Control childCtrl in ctrl.Controls)
            {
                // Children are visited after the control itself and whatever its tags, so a
                // parent's delegates always run before its children's.
                childCtrl.RegisterEventsToAll(eventConditions);
            }

        }

        /// <summary>
        /// 再帰的にイベントタグ設定されているコントロールの子コントロールにイベントを登録
        /// </summary>
        /// <param name="ctrl">親コントロール</param>
        /// <param name="eventConditions">イベントタグの値とそれに対するデリゲートのリスト</param>
        public static void RegisterEventsToChildrenOnly(this Control ctrl,
            List<(string eventTag, Action<Control> registerEvent)> eventConditions)
        {
            // Tag有無に関係なく、コレクションがあれば持ってるパネル等を再起処理していく
            foreach (Control childCtrl in ctrl.Controls)
            {
                // This behaves like RegisterEventsToAll except that the control itself is never
                // passed to a delegate; every descendant still is.
                childCtrl.RegisterEventsToAll(eventConditions);
            }
        }


        
    }

}
