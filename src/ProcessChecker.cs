/*
 * Tells whether a process runs under the same Windows account as the current Windows identity by
 * comparing security identifier strings. IsCurrentUserProcess reads the current SID from
 * WindowsIdentity. GetSIDFromProcessId gets the other SID by opening the process, its access token
 * with TOKEN_QUERY, and the token's TokenUser information through P/Invoke into advapi32 and
 * kernel32. Each native resource is released at the level that acquired it: the token handle in
 * TryGetSidPointerFromProcessHandle, the 256-byte buffer in TryGetSidPointerFromProcessToken and
 * the copied SID in GetSIDFromProcessId. Failures while opening the process or token or reading
 * the token leave an empty string, which cannot equal a SID string.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BizControls
{
    /// <summary>
    /// Callers create an instance and call IsCurrentUserProcess; the class has no fields, so
    /// instances hold no state between calls.
    /// </summary>
    class ProcessChecker
    {
        /// <summary>
        /// トークン取得情報拡張タイプ
        /// </summary>
        private enum TOKEN_INFORMATION_CLASS
        {
            /// <summary>
            /// Numbering starts at 1 to match the native enumeration, and each later member is one
            /// higher, so TokenSessionId is 12; only TokenUser is used here.
            /// </summary>
            TokenUser = 1,
            TokenGroups,
            TokenPrivileges,
            TokenOwner,
            TokenPrimaryGroup,
            TokenDefaultDacl,
            TokenSource,
            TokenType,
            TokenImpersonationLevel,
            TokenStatistics,
            TokenRestrictedSids,
            TokenSessionId
        }

        /// <summary>
        /// プロセスのオーナー情報を取得する（advapi32.dll）
        /// </summary>
        /// <param name="ProcessHandle">プロセスのハンドル</param>
        /// <param name="DesiredAccess">情報へのアクセス形式。TOKEN_QUERY（トークンの属性を確認）</param>
        /// <param name="TokenHandle">トークンのハンドルが戻り値として返ります</param>
        /// <returns>失敗ならゼロ</returns>
        [DllImport("advapi32")]
        private static extern bool OpenProcessToken(
                                            IntPtr ProcessHandle,
                                            int DesiredAccess,
                                            ref IntPtr TokenHandle
                                            );

        /// <summary>
        /// トークン情報を取得する（advapi32.dll）
        /// </summary>
        /// <param name="hToken">トークン情報へのハンドル</param>
        /// <param name="tokenInfoClass">取得する情報のタイプ</param>
        /// <param name="TokenInformation">戻り値が格納されるバッファ</param>
        /// <param name="tokeInfoLength">バッファのサイズ</param>
        /// <param name="reqLength">格納された情報の実際のサイズ</param>
        /// <returns>失敗ならゼロ</returns>
        [DllImport("advapi32", CharSet = CharSet.Auto)]
        private static extern bool GetTokenInformation(
                                           IntPtr hToken,
                                           TOKEN_INFORMATION_CLASS tokenInfoClass,
                                           IntPtr TokenInformation,
                                           int tokeInfoLength,
                                           ref int reqLength
                                           );

        /// <summary>
        /// ハンドルをクローズする
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        [DllImport("kernel32")]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// ConvertStringSidToSidで確保された領域を解放する
        /// </summary>
        /// <param name="hMem"></param>
        /// <returns></returns>
        [DllImport("kernel32")]
        private static extern IntPtr LocalFree(IntPtr hMem);

        /// <summary>
        /// SIDを文字列に変換する
        /// </summary>
        /// <param name="pSID"></param>
        /// <param name="pStringSid"></param>
        /// <returns></returns>
        [DllImport("advapi32", CharSet = CharSet.Auto)]
        private static extern bool ConvertSidToStringSid (
            IntPtr pSID,
            [In, Out, MarshalAs(UnmanagedType.LPTStr)] ref string pStringSid
        );

        /// <summary>
        /// SID文字列をバイナリに変換する
        /// </summary>
        /// <param name="pStringSid"></param>
        /// <param name="pSID"></param>
        /// <returns></returns>
        [DllImport("advapi32", CharSet = CharSet.Auto)]
        private static extern bool ConvertStringSidToSid(
            [In, MarshalAs(UnmanagedType.LPTStr)] string pStringSid,
            ref IntPtr pSID
        );

        /// <summary>
        /// Security IDentifierと属性
        /// </summary>
        private struct _SID_AND_ATTRIBUTES
        {
            /// <summary>
            /// The field order and types follow the native SID_AND_ATTRIBUTES layout, a SID pointer
            /// followed by a 32-bit attribute mask, so Marshal.PtrToStructure can read it straight
            /// from the token buffer.
            /// </summary>
            public IntPtr Sid;
            public Int32 Attributes;
        }

        /// <summary>
        /// トークン用の構造体
        /// </summary>
        private struct TOKEN_USER
        {
            /// <summary>
            /// Security IDentifierと属性
            /// </summary>
            public _SID_AND_ATTRIBUTES User;
        }


        /// <summary>
        /// 指定したプロセスからSecurity IDentifierを取得する
        /// </summary>
        /// <param name="processHandle"></param>
        /// <param name="sidPointer"></param>
        /// <returns></returns>
        private bool TryGetSidPointerFromProcessHandle(IntPtr processHandle, out IntPtr sidPointer)
        {
            bool bResult = false;
            // TOKEN_QUERY access is enough to read TokenUser from the token.
            int TOKEN_QUERY = 0x0008;
            IntPtr tokenHandle = IntPtr.Zero;
            sidPointer = IntPtr.Zero;

            // プロセスの所有者を取得
            try
            {
                // OpenProcessToken fills tokenHandle only on success; the finally block closes it
                // whether or not the SID lookup succeeds.
                if (OpenProcessToken(processHandle,
                    TOKEN_QUERY,
                    ref tokenHandle))
                {
                    bResult = TryGetSidPointerFromProcessToken(tokenHandle, out sidPointer);
                }
            }
            catch
            {
                // An exception makes the method return false, and the finally block still closes
                // the token handle first.
                return false;
            }
            finally
            {
                if (tokenHandle != IntPtr.Zero)
                {
                    CloseHandle(tokenHandle);
                }
            }
            return bResult;
        }

        /// <summary>
        /// Security IDentifierを取得する
        /// </summary>
        /// <param name="tokenHandle"></param>
        /// <param name="sidPointer"></param>
        /// <returns></returns>
        private bool TryGetSidPointerFromProcessToken(IntPtr tokenHandle, out IntPtr sidPointer)
        {
            bool bResult = false;
            TOKEN_USER TokenUser;

            IntPtr ptrUserToken = IntPtr.Zero;
            sidPointer = IntPtr.Zero;

            try
            {
                // 所有者のセキュリティ情報取得
                ptrUserToken = Marshal.AllocHGlobal(256);
                // The same variable passes the buffer size in and receives the needed size back;
                // if the TOKEN_USER data is larger than 256 bytes the call fails and bResult stays
                // false, with no retry at the reported size.
                int iTokenInfLength = 256;
                bResult = GetTokenInformation(
                                tokenHandle,
                                TOKEN_INFORMATION_CLASS.TokenUser,
                                ptrUserToken,
                                iTokenInfLength,
                                ref iTokenInfLength
                                );

                // The buffer is read only after GetTokenInformation succeeded, so it holds a
                // filled TOKEN_USER whose header sits at its start.
                if (bResult)
                {
                    TokenUser = (TOKEN_USER)
                        Marshal.PtrToStructure(
                                    ptrUserToken,
                                    typeof(TOKEN_USER)
                                    );
                    // TokenUser.User.Sid points into ptrUserToken, which is freed in the finally
                    // block below, so the caller gets a copy of the SID made through its string
                    // form. The caller frees the copy with LocalFree.
                    string sidString = null;
                    // && skips the second conversion when the first fails, which leaves sidPointer
                    // at zero and the result false.
                    bResult = ConvertSidToStringSid(TokenUser.User.Sid, ref sidString)
                        && ConvertStringSidToSid(sidString, ref sidPointer);
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                if (ptrUserToken != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptrUserToken);
                }
            }
            return bResult;
        }

        /// <summary>
        /// 指定したプロセスのsecurity IDentifierを作成する
        /// </summary>
        /// <param name="ProcessId"></param>
        /// <returns></returns>
        private string GetSIDFromProcessId(int ProcessId)
        {
            string security_SID = string.Empty;

            try
            {
                IntPtr psid = IntPtr.Zero;

                // GetProcessById throws for an id with no running process, and reading
                // process.Handle can throw when access is denied; both reach the catch below and
                // give an empty result, while the using block releases the Process object.
                using (Process process = Process.GetProcessById(ProcessId))
                {
                    if (TryGetSidPointerFromProcessHandle(process.Handle, out psid))
                    {
                        // SIDの文字列表現を取得
                        ConvertSidToStringSid(psid, ref security_SID);
                        // Frees the SID allocated by ConvertStringSidToSid, and only after it has
                        // been turned into a string.
                        LocalFree(psid);
                    }
                }
            }
            catch
            {
                // SID取得失敗。警告表示無し
                security_SID = "";
            }

            return security_SID;
        }

        /// <summary>
        /// 指定したPROCESSが、自身と同一ログイン IDで動作しているかを確認する。
        /// </summary>
        /// <param name="ProcessId"></param>
        /// <returns>現在のアカウントと一致するならtrue</returns>
        public bool IsCurrentUserProcess(int ProcessId)
        {
            //  現在のユーザー取得
            System.Security.Principal.WindowsIdentity currentUser = System.Security.Principal.WindowsIdentity.GetCurrent();
            string currentSID = currentUser.User.Value;
            // The identity is disposed as soon as its SID string has been read; the string remains
            // usable afterwards.
            currentUser.Dispose();

            // プロセスの所有者のSIDを取得
            string processOwnerSID = GetSIDFromProcessId(ProcessId);

            // The two SID strings are compared case-insensitively; after a failure processOwnerSID
            // is empty and cannot match, so the method returns false.
            return string.Compare(processOwnerSID, currentSID, true) == 0;

        }



    }
}
