/*
 * Starts a BizForm as the application's main window and detects another running copy of the same
 * executable for the current user. GetAlreadyStartProcessHandle looks for processes with the same
 * name and compares their main module paths without regard to case. It keeps only processes owned
 * by the current user, checked through ProcessChecker, and returns the first match's main window
 * handle, or zero if there is none. IsPrevInstance and ActivatePrevInstance each run this search
 * again.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BizControls
{
    public class SetupForm : IDisposable
    {
        public SetupForm(BizForm frmMain)
        {

            // The form that RunApplication loads and then passes to Application.Run.
            openForm = frmMain;
        }
        #region 2重起動制御

        [DllImport("USER32.DLL", CharSet = CharSet.Auto)]
        private static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("USER32.DLL", CharSet = CharSet.Auto)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// ShowWindow command that restores a minimised window and shows it.
        /// </summary>
        private const int SW_NORMAL = 1;

        /// <summary>
        /// 二重起動ならTrueを返す
        /// </summary>
        public bool IsPrevInstance
        {
            get
            {
                // Zero also comes back when a matching process has no main window, because its
                // MainWindowHandle is zero.
                IntPtr previousHwnd = GetAlreadyStartProcessHandle();
                return (previousHwnd != IntPtr.Zero);
            }

        }
        private BizForm openForm;

        /// <summary>
        /// アプリケーションを実行する。
        /// </summary>
        public void RunApplication()
        {
            // フォームのロード処理を呼びだし
            openForm.OnLoadForm();
            // メインウィンドウを実行
            Application.Run(openForm);
        }

        /// <summary>
        /// 同じアプリケーションを多重起動しているか、ハンドルを返す
        /// </summary>
        /// <returns></returns>
        private IntPtr GetAlreadyStartProcessHandle()
        {
            IntPtr handle = IntPtr.Zero;
            //現在のプロセス
            Process p = Process.GetCurrentProcess();
            //ユーザーインスタンスを多重起動に対象から除くため、ProcessChecker作成
            ProcessChecker pc = new ProcessChecker();

            // The list includes this process, which is skipped by comparing Ids.
            Process[] ps = Process.GetProcessesByName(p.ProcessName);
            foreach (Process p2 in ps)
            {
                //プロセスが同じならスキップ
                if (p2.Id == p.Id)
                {
                    continue;
                }

                string path;

                // Reading MainModule can throw for processes this one cannot inspect; those
                // processes are skipped.
                try
                {
                    //同じアプリケーションか調べる
                    path = p2.MainModule.FileName;
                }
                catch
                {
                    //上記に失敗することあり
                    continue;
                }

                // Paths are compared after upper-casing, so a difference only in letter case still
                // counts as the same program.
                if (path.ToUpper() != p.MainModule.FileName.ToUpper())
                {
                    continue;
                }
                //ユーザースコープで起動していないならスキップ
                if (!pc.IsCurrentUserProcess(p2.Id))
                {
                    continue;
                }

                // The first process that passes every check wins, and the search stops.
                handle = p2.MainWindowHandle;
                break;
            }

            // 調べたプロセスのハンドルを解放する
            foreach (Process p2 in ps)
            {
                // Every Process object from the search is disposed, including the current one
                // below; the returned handle is a plain value and stays usable.
                p2.Dispose();
            }
            p.Dispose();

            return handle;
        }

        /// <summary>
        /// すでに起動しているプロセスをアクティブにする
        /// </summary>
        public void ActivatePrevInstance()
        {
            IntPtr hWnd = GetAlreadyStartProcessHandle();
            // If no other instance is found, nothing happens.
            if (hWnd != IntPtr.Zero)
            {
                //ウィンドウを元に戻す
                ShowWindow(hWnd, SW_NORMAL);
                //ウィンドウを最前面に表示する
                SetForegroundWindow(hWnd);
            }
        }

        #endregion 2重起動制御

        #region IDisposable メンバ

        public void Dispose()
        {

        }

        #endregion

    }
}
