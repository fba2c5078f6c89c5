// Windows API Code Pack のタスクバー部分の代役 (stand-in)。
// 本物のパッケージは手に入らないため、MainWindow が呼ぶメンバーだけを持つ。
// ボタンはウィンドウごとに保持するだけで、Windows のタスクバーには何も表示しない。
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    /// <summary>
    /// タスクバーの管理
    /// </summary>
    public class TaskbarManager
    {
        /// <summary>
        /// このプラットフォームでタスクバー機能が使えるか
        /// </summary>
        public static bool IsPlatformSupported
        {
            get
            {
                // Always true in this stub, whereas the real library reports false on Windows
                // versions without taskbar thumbnail support.
                return true;
            }
        }

        /// <summary>
        /// 唯一のインスタンス
        /// </summary>
        public static TaskbarManager Instance { get; } = new TaskbarManager();

        /// <summary>
        /// サムネイルツールバーの管理
        /// </summary>
        public ThumbnailToolbarManager ThumbnailToolbars { get; } = new ThumbnailToolbarManager();
    }

    /// <summary>
    /// サムネイルツールバーの管理
    /// </summary>
    public class ThumbnailToolbarManager
    {
        /// <summary>
        /// ウィンドウごとのボタン
        /// </summary>
        private readonly Dictionary<IntPtr, ThumbnailToolbarButton[]> buttons = new Dictionary<IntPtr, ThumbnailToolbarButton[]>();

        /// <summary>
        /// ウィンドウにボタンを登録する
        /// </summary>
        /// <param name="windowHandle">ウィンドウハンドル</param>
        /// <param name="buttons">ボタン</param>
        public void AddButtons(IntPtr windowHandle, params ThumbnailToolbarButton[] buttons)
        {
            this.buttons[windowHandle] = buttons;
        }
    }

    /// <summary>
    /// サムネイルツールバーのボタン
    /// </summary>
    public class ThumbnailToolbarButton
    {
        /// <summary>
        /// クリックイベント (タスクバーがないため発生しない)
        /// </summary>
#pragma warning disable CS0067
        public event EventHandler Click;
#pragma warning restore CS0067

        /// <summary>
        /// ボタンが有効か
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="icon">アイコン</param>
        /// <param name="tooltip">ツールチップ</param>
        public ThumbnailToolbarButton(Icon icon, string tooltip)
        {
            Enabled = true;
        }
    }
}
