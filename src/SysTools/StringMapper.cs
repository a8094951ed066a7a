/*
 * Converts Japanese text between full and half width and between hiragana and katakana by calling
 * the Win32 function LCMapString with the current thread culture's LCID. Two regex helpers filter
 * or simplify hiragana. MappingProcessor is the single place that calls the API; the public
 * methods pick flags or chain calls, as ToHiragana does by widening to full width before mapping
 * to hiragana.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Text.RegularExpressions;

namespace SysTools
{
    #region "LCMapString: 文字列をマッピング(変換)するAPI"
    /// <summary>
    /// 文字列変換クラス
    /// </summary>
    /// <history>
    /// <date>2010/06/21</date>
    /// <abstract>文字列変換方法パターン化対応</abstract>
    /// </history>
    internal static class StringMapper
    {
        /// <summary>
        /// CharSet.Auto binds to the Unicode LCMapStringW on current Windows, so the counts passed
        /// in are in characters.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern int LCMapString(int Locale, uint dwMapFlags, string lpSrcStr, int cchSrc, [MarshalAs(UnmanagedType.LPArray)] char[] lpDestStr, int cchDest);

        /// <summary>文字列塗り替え用オプション</summary>
        [Flags()]
        private enum LCMAP : uint
        {
            BYTEREV = 0x00000800,    // バイト順序を逆にする
            FULLWIDTH = 0x00800000,    // 全角に変換
            HALFWIDTH = 0x00400000,    // 半角に変換
            HIRAGANA = 0x00100000,    // ひらがなに変換
            KATAKANA = 0x00200000,    // カタカナに変換
            LINGUISTIC_CASING = 0x01000000,
            LOWERCASE = 0x00000100,    // 小文字に変換
            SIMPLIFIED_CHINESE = 0x02000000,    // 簡体中国語に変換
            SORTKEY = 0x00000400,    // カルチャ情報に従ってソートキーを作る
            TRADITIONAL_CHINESE = 0x04000000,    // 繁体字中国語に変換
            UPPERCASE = 0x00000200,    // 大文字に変換
            IGNORECASE = 0x00000001,    // 大文字/小文字区別しない
            IGNOREKANATYPE = 0x00010000,    // ひらがな/カタカナ区別しない
            IGNORENONSPACE = 0x00000002,
            IGNORESYMBOLS = 0x00000004,    // 記号などをすべて無視する(スペース記号など)
            IGNOREWIDTH = 0x00020000,    // 半角/全角 区別しない
            STRINGSORT = 0x00001000,
        }

        /// <summary>
        /// 文字列を変換してくれる実処理
        /// </summary>
        /// <param name="mapFlags">変換方法</param>
        /// <param name="source">変換元文字列</param>
        /// <returns>変換後文字列</returns>
        /// <remarks></remarks>
        private static string MappingProcessor(LCMAP mapFlags, string source)
        {
            char[] convChar;
            int convStrLen;

            // The buffer is twice the source length, room for conversions that split one character
            // into two, such as a voiced katakana "ガ" becoming half-width "ｶﾞ"; source must not be
            // null.
            convChar = new char[source.Length * 2];
            CultureInfo CurrentCulture = Thread.CurrentThread.CurrentCulture;
            // The return value is the number of characters written; on failure, including an empty
            // source, it is 0 and the result is an empty string.
            convStrLen = LCMapString(CurrentCulture.LCID, (uint)mapFlags, source, source.Length, convChar, convChar.Length);

            return new string(convChar, 0, convStrLen);
        }

        /// <summary>
        /// "ひらがな"に変換する(全角)
        /// </summary>
        /// <param name="source">変換元文字列</param>
        /// <returns>変換後文字列</returns>
        /// <remarks></remarks>
        public static string ToHiragana(string source)
        {
            string strWork = string.Empty;
            // Widening first turns half-width katakana into full-width katakana that the hiragana
            // mapping can handle: "ｱｲ" becomes "アイ" and then "あい".
            strWork = MappingProcessor(LCMAP.FULLWIDTH, source);
            return MappingProcessor(LCMAP.HIRAGANA, strWork);
        }

        public static string ToHiraganaOnly(string source)
        {
            // Keeps only characters in the Unicode Hiragana block and the long vowel mark; "あイa"
            // becomes "あ".
            string pattern = @"[^\p{IsHiragana}ー]";
            return Regex.Replace(source, pattern, string.Empty);
        }

        public static string ToHiraganaSimplify(string source)
        {
            string Work = source;
            // Maps the old or rare kana ゐ, ゑ and ゔ to い, え and う; each key is wrapped in a
            // one-character class, so "ゐる" becomes "いる".
            StringDictionary Chg = new StringDictionary();
            Chg.Add("ゐ", "い");
            Chg.Add("ゑ", "え");
            Chg.Add("ゔ", "う");
            foreach (System.Collections.DictionaryEntry wItem in Chg)
            {
                Work = Regex.Replace(Work, string.Format("[{0}]", wItem.Key), (string)wItem.Value);
            }
            return Work;
        }

        /// <summary>
        /// "カタカナ"に変換する(全角)
        /// </summary>
        /// <param name="source">変換元文字列</param>
        /// <returns>変換後文字列</returns>
        /// <remarks></remarks>
        public static string ToKatakana(string source)
        {
            string strWork = source;
            // Unlike ToHiragana, no full-width step runs before the katakana mapping.
            strWork = MappingProcessor(LCMAP.KATAKANA, strWork);

            return strWork;
        }

        /// <summary>
        /// "半角"に変換
        /// </summary>
        /// <param name="source">変換元文字列</param>
        /// <returns>変換後文字列</returns>
        /// <remarks></remarks>
        public static string ToNarrow(string source)
        {
            string strWork = source;
            // A single half-width pass, which can make text longer, as the buffer sizing in
            // MappingProcessor allows.
            strWork = MappingProcessor(LCMAP.HALFWIDTH, strWork);
            return strWork;
        }
    }
    #endregion
}
