using System; using System.Collections.Generic; using System.Drawing; using System.IO; using System.Linq; using System.Net.Http; using System.Threading; using System.Threading.Tasks; using System.Windows.Forms; // implicit usings of the .NET 6 Windows Forms SDK
using System.ComponentModel;
using Galvetix.Controls.Attributes;

namespace Galvetix.Controls
{
    public enum BackStyle
    {
        None,       //何も塗らない
        White,      //白
        Blue,       //青
        /// <summary>
        /// Despite the name Green, the comment marks this as light blue.
        /// </summary>
        Green,      //水色
        Red,        //赤
        Control,    //灰
        /// <summary>
        /// The misspelled member name is part of the public contract; renaming it breaks callers
        /// and any stored values.
        /// </summary>
        Tranceparent, // 透過
    }

    public enum ContentStyle
    {
        None,           //指定しない
        Black,          //黒
        BlackToWhite,   //黒ｏ白
        Blue,           //青
        BlueToWhite,    //青ｏ白
        White,          //白
    }

    public enum DateDisplayType
    {
        YearMonthDay,
        YearMonth,
        MonthDay,
        Year,
        /// <summary>
        /// Lowercase month and day are part of the contract and are used as written.
        /// </summary>
        month,
        day,
    }

    public enum ErrorMessagePosition
    {
        Right,
        Below,
        Above,
    }
    /// <summary>
    /// A screen content that can be addressed by a chained tag and reports whether it has unsaved
    /// changes.
    /// </summary>
    public interface IContent
    {
        public bool Changed { get; }

        /// <summary>パブリック イベントハンドラを定義
        /// <para>呼び出し順はＡ→Ｂでとすることを推奨。</para>
        /// <para>A：コンポーネント追加順に初期化実処理（TryFindLayoutIndex 含む）</para>
        /// <para>B：イベント</para>
        /// <para>JumpTo() 時限定で呼び出される。</para>
        /// </summary>
        void Initialize();

        /// <summary>
        /// 与えられた chainedTag の階層が自身の階層で何段深いのかを返す。
        /// 則、コンテンツ管理のどのレイアで表示すれば良いかを返却する。
        /// </summary>
        /// <param name="chainedTag"></param>
        /// <returns></returns>
        int MatchLevelTo(string chainedTag);

        /// <summary>
        /// 与えられた chainedTag の階層に飛ぶ。
        /// </summary>
        /// <param name="chainedTag"></param>
        void JumpTo(string chainedTag);
    }

    /// <summary>
    /// Param type is up to each factory; passing another type is the caller's error.
    /// </summary>
    public interface IControlFactory
    {
        /// <param name="param">実装クラスによって特定の型に期待。</param>
        /// <returns></returns>
        Control Create(object param);

        Task<Control> CreateAsync(object param);
    }

    /// <summary>
    /// A client that owns a strip and gets notified when that menu deactivates.
    /// </summary>
    public interface ICustomContextMenuClient
    {
        MouseHoverCustomContextMenuStrip CustomContextMenuStrip { get; set; }
        void OnMenuDeactivated(object sender, EventArgs e);
    }

    /// <summary>
    /// Changing is cancelable, so subscribers can veto before Changed carries the new sequence
    /// number.
    /// </summary>
    public interface ISelectedJGYChangedPublisher
    {
        event EventHandler<CancelEventArgs> OnSelectedJGYChanging;
        event Action<int> OnSelectedJGYChanged;
    }

    /// <summary>
    /// IsEditing sets Cancel to block a switch while editing is in progress.
    /// </summary>
    public interface ISelectedJGYChangedSubscriber
    {
        void IsEditing(object sender, CancelEventArgs e);
        void ChangeSelectedJGY(int jgySeq);
    }

    /// <summary>
    /// Login and logout notices go to ISessionSubscriber handlers.
    /// </summary>
    public interface ISessionPublisher
    {
        event EventHandler LoggedIn;
        event EventHandler LoggedOut;
    }

    public interface ISessionSubscriber
    {
        void OnLoggedIn(object sender, EventArgs e);
        void OnLoggedOut(object sender, EventArgs e);
    }

    /// <summary>
    /// Async counterpart of Initialize for nested content.
    /// </summary>
    public interface ISubContent
    {
        Task Initialize();
    }

    /// <summary>
    /// Favorites are keyed by a tag string; Contain reports whether a tag is registered.
    /// </summary>
    public interface IUserFavoriteItemRecordControler
    {
        /// <summary>
        /// ユーザーがクリックした時に、その機能をお気に入り登録しているかをチェックして返す。
        /// </summary>
        /// <param name="tag"></param>
        bool Contain(string tag);
        /// <summary>
        /// お気に入り登録をおこなう
        /// </summary>
        /// <param name="tag"></param>
        void AddRecord(string tag);

        /// <summary>
        /// お気に入り登録を解除する
        /// </summary>
        /// <param name="tag"></param>
        void RemoveRecord(string tag);
    }

    /// <summary>
    /// Resource.resx の特定の画像を参照するキー
    /// </summary>
    public enum IconKey
    {
        /// <summary>
        /// NONE has no ResourceName, so a lookup by attribute finds no image for it.
        /// </summary>
        NONE,
        /// <summary>
        /// 企業・アカウント情報
        /// </summary>
        [ResourceName("Icon_Account")]
        ACCOUNT,
        /// <summary>
        /// 矢印
        /// </summary>
        [ResourceName("Icon_ArrowLeft")]
        ARROWLEFT,
        /// <summary>
        /// 一番上へ移動
        /// </summary>
        [ResourceName("Icon_ArrowMostTop")]
        ARROWMOSTTOP,
        /// <summary>
        /// 一番下へ移動
        /// </summary>
        [ResourceName("Icon_ArrowMostUnder")]
        ARROWMOSTUNDER,
        /// <summary>
        /// 矢印の向きの変更
        /// </summary>
        [ResourceName("Icon_ArrowRight")]
        ARROWRIGHT,
        /// <summary>
        /// 上へ移動
        /// </summary>
        [ResourceName("Icon_ArrowTop")]
        ARROWTOP,
        /// <summary>
        /// 下に移動
        /// </summary>
        [ResourceName("Icon_ArrowUnder")]
        ARROWBOTTOM,
        /// <summary>
        /// 決算関連
        /// </summary>
        [ResourceName("Icon_Bonus")]
        BONUS,
        /// <summary>
        /// カレンダー
        /// </summary>
        [ResourceName("Icon_Calendar")]
        CALENDAR,
        /// <summary>
        /// チェック
        /// </summary>
        [ResourceName("Icon_Check")]
        CHECK,
        /// <summary>
        /// 共通IM-システム情報
        /// </summary>
        [ResourceName("Icon_Common")]
        COMMON,
        /// <summary>
        /// 企業タブ切り替え
        /// </summary>
        [ResourceName("Icon_DbSync")]
        DBSYNC,
        /// <summary>
        /// 企業タブの移動
        /// </summary>
        [ResourceName("Icon_drag_indicator")]
        DRAG_INDICTOR,
        /// <summary>
        /// 復元
        /// </summary>
        [ResourceName("Icon_DustBox")]
        DUSTBOX,
        /// <summary>
        /// 編集
        /// </summary>
        [ResourceName("Icon_Edit")]
        EDIT,
        /// <summary>
        /// 企業情報編集
        /// </summary>
        [ResourceName("Icon_EditNew")]
        EDITNEW,
        /// <summary>
        /// ブック エクスポート
        /// </summary>
        [ResourceName("Icon_Export")]
        EXPORT,
        /// <summary>
        /// お気に入り
        /// </summary>
        [ResourceName("Icon_Favorite")]
        FAVORITE,
        /// <summary>
        /// お気に入り(塗りつぶし)
        /// </summary>
        [ResourceName("Icon_FillFavorite")]
        FAVORITEFILL,
        /// <summary>
        /// ファイル
        /// </summary>
        [ResourceName("Icon_File")]
        FILE,
        /// <summary>
        /// 絞り込み
        /// </summary>
        [ResourceName("Icon_Filter")]
        FILTER,
        /// <summary>
        /// インフォメーション
        /// </summary>
        [ResourceName("Icon_Help")]
        INFO,
        /// <summary>
        /// ホーム
        /// </summary>
        [ResourceName("Icon_Home")]
        HOME,
        /// <summary>
        /// ブック インポート
        /// </summary>
        [ResourceName("Icon_Import")]
        IMPORT,
        /// <summary>
        /// 挿入
        /// </summary>
        [ResourceName("Icon_Insert")]
        INSERT,
        /// <summary>
        /// 科目項目
        /// </summary>
        [ResourceName("Icon_ItemSetting")]
        ITEMSETTING,
        /// <summary>
        /// JGY関連
        /// </summary>
        [ResourceName("Icon_Jgy")]
        JGY,
        /// <summary>
        /// 事業組合
        /// </summary>
        [ResourceName("Icon_union")]
        JIMUKUMI,
        /// <summary>
        /// KJN(交際費取込)関連
        /// </summary>
        [ResourceName("Icon_Kjn")]
        KJN,
        /// <summary>
        /// 役員・従業員情報
        /// </summary>
        [ResourceName("Icon_Labor")]
        ROUDOU,
        /// <summary>
        /// 保守関連
        /// </summary>
        [ResourceName("Icon_Maintenance")]
        HOSHU,
        /// <summary>
        /// メモ付き
        /// </summary>
        [ResourceName("Icon_Memo")]
        MEMO,
        /// <summary>
        /// その他
        /// </summary>
        [ResourceName("Icon_More")]
        MORE,
        /// <summary>
        /// マイナンバー
        /// </summary>
        [ResourceName("Icon_Mynumber")]
        MYNUMBER,
        /// <summary>
        /// 年調
        /// </summary>
        [ResourceName("Icon_Nencho")]
        NENCHO,
        /// <summary>
        /// お知らせ
        /// </summary>
        [ResourceName("Icon_Notice")]
        NOTICE,
        /// <summary>
        /// 給与
        /// </summary>
        [ResourceName("Icon_Payment")]
        PAYMENT,
        /// <summary>
        /// 印刷
        /// </summary>
        [ResourceName("Icon_Print")]
        PRINTER,
        /// <summary>
        /// 更新
        /// </summary>
        [ResourceName("Icon_Refresh")]
        REFRESH,
        /// <summary>
        /// 給付金
        /// </summary>
        [ResourceName("Icon_ClaimForReward")]
        REWARD,
        /// <summary>
        /// 労働保険
        /// </summary>
        [ResourceName("Icon_Work")]
        ROUSHI,
        /// <summary>
        /// 検索
        /// </summary>
        [ResourceName("Icon_Search")]
        SEARCH,
        /// <summary>
        /// 設定
        /// </summary>
        [ResourceName("Icon_Setting")]
        SETTING,
        /// <summary>
        /// サイドメニュー 閉じる
        /// </summary>
        [ResourceName("Icon_SlideMenuClose")]
        SIDEMENU_CLOSE,
        /// <summary>
        /// サイドメニュー 開く
        /// </summary>
        [ResourceName("Icon_SlideMenuOpen")]
        SIDEMENU_OPEN,
        /// <summary>
        /// 申請
        /// </summary>
        [ResourceName("Icon_Submit")]
        SUBMIT,
        /// <summary>
        /// 償却
        /// </summary>
        [ResourceName("Icon_SYHKYH")]
        SYHKYH,
        /// <summary>
        /// スイッチオフ
        /// </summary>
        [ResourceName("Icon_ToggleOff")]
        TOGGLE_OFF,
        /// <summary>
        /// スイッチオン
        /// </summary>
        [ResourceName("Icon_ToggleOn")]
        TOGGLE_ON,
        /// <summary>
        /// 一番上へ移動
        /// </summary>
        [ResourceName("Icon_Top")]
        TOP,
        /// <summary>
        /// 賃金台帳
        /// </summary>
        [ResourceName("Icon_Wages")]
        WAGES,
        /// <summary>
        /// ✖
        /// </summary>
        [ResourceName("Icon_Cross")]
        X,
    }
    /// <summary>
    /// How years are shown: Western era, Japanese era, or a custom format.
    /// </summary>
    public enum YearDisplayType
    {
        Seireki,
        Wareki,
        Custom,
    }
}
