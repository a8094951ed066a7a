/*
 * user32 の代替(スタブ)です。Windows のウィンドウマネージャーではありません。
 * Windows 以外(Mono)で BizForm・SetupForm・BizSlideBar が呼ぶ USER32.DLL の
 * 6 つの関数だけを置き換え、呼び出し元が処理を続けられる値(成功、0 以外のメニューハンドル)を返します。
 * ビルド時に libuser32.so へコンパイルされ、BizControls.dll.config の dllmap で割り当てられます。
 */
#include <stdint.h>

/* システムメニューのハンドル: 0 以外を返す */
void *GetSystemMenu(void *hWnd, int bRevert)
{
    return hWnd != 0 ? hWnd : (void *)1;
}

/* メニュー項目の削除: 成功 */
uint32_t RemoveMenu(void *hMenu, uint32_t nPosition, uint32_t wFlags)
{
    return 1;
}

/* メニューバーの再描画: 成功 */
uint32_t DrawMenuBar(void *hWnd)
{
    return 1;
}

/* ウィンドウの表示状態の変更: 表示されていた */
int ShowWindow(void *hWnd, int nCmdShow)
{
    return 1;
}

/* ウィンドウを最前面へ: 成功 */
int SetForegroundWindow(void *hWnd)
{
    return 1;
}

/* メッセージ送信(WM_SETREDRAW など): 処理済み */
void *SendMessage(void *hWnd, int msg, int wParam, int lParam)
{
    return 0;
}
