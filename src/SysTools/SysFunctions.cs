/*
 * Static helpers that measure and slice strings by Shift-JIS (code page 932) bytes and test
 * whether a string contains characters of a given class. Each Check* method returns true when at
 * least one character falls in its class, so BizDateTextBox.CheckAttribute rejects input by
 * testing the classes it disallows. IsHankaku and IsZenkaku compare the byte count with the
 * character count, and CheckInput2Byte is built on IsHankaku.
 */
using System.Text;

namespace SysTools
{
    class SysFunctions
    {

            public static int GetLenB(string strTarget)
            {
                // エンコード
                System.Text.Encoding sjisEnc = System.Text.Encoding.GetEncoding(932);

                // The result counts bytes, so "a日" gives 3: one for the ASCII letter and two for
                // the kanji.
                byte[] bcs = sjisEnc.GetBytes(strTarget);
                return bcs.Length;
            }
            /// <summary>
            /// intStart is a byte offset: MidB("abc", 1) returns "bc".
            /// </summary>
            public static string MidB(string strTarget, int intStart)
            {
                // エンコード
                System.Text.Encoding sjisEnc = System.Text.Encoding.GetEncoding(932);
                byte[] bcs = sjisEnc.GetBytes(strTarget);
                return sjisEnc.GetString(bcs, intStart, bcs.Length - intStart);
            }
            /// <summary>
            /// Both arguments are byte counts, e.g. MidB("abcd", 1, 2) returns "bc"; a range past
            /// the end of the byte array makes GetString throw.
            /// </summary>
            public static string MidB(string strTarget, int intStart, int intByte)
            {
                // エンコード
                System.Text.Encoding sjisEnc = System.Text.Encoding.GetEncoding(932);
                byte[] bcs = sjisEnc.GetBytes(strTarget);
                return sjisEnc.GetString(bcs, intStart, intByte);
            }

            public static bool IsZenkaku(string target)
            {
                System.Text.Encoding sjisEnc = System.Text.Encoding.GetEncoding(932);
                int originalTotalByteCount = sjisEnc.GetByteCount(target);
                // Full-width means exactly two bytes per character: "日本" is 2 characters and 4
                // bytes, so true; an empty string gives 0 == 0 and is also true.
                return ((target.Length * 2) == originalTotalByteCount);
            }

            public static bool IsHankaku(string target)
            {
                System.Text.Encoding sjisEnc = System.Text.Encoding.GetEncoding(932);
                int byteCount = sjisEnc.GetByteCount(target);
                // "abc" gives 3 == 3 and true, while one double-byte character makes the byte
                // count exceed the length; an empty string returns true.
                return (target.Length == byteCount);
            }

            public static string StrDup(int Number, string Character)
            {
                int i = 0;
                string result = "";
                // A Number of zero or less returns ""; StrDup(3, "ab") gives "ababab".
                for (i = 0; i < Number; i++)
                {
                    result = result + Character;
                }
                return result;
            }

            public static bool CheckInputAlphaUpper(string str)
            {
                // Singleline lets '.' cross line breaks, so the pattern amounts to "contains A-Z
                // anywhere", even in multi-line text.
                System.Text.RegularExpressions.Regex reg1 = new System.Text.RegularExpressions.Regex("^.*[A-Z]+.*$", System.Text.RegularExpressions.RegexOptions.Singleline);
                return reg1.IsMatch(str);
            }
            public static bool CheckInputAlphaLower(string str)
            {
                System.Text.RegularExpressions.Regex reg1 = new System.Text.RegularExpressions.Regex("^.*[a-z]+.*$", System.Text.RegularExpressions.RegexOptions.Singleline);
                return reg1.IsMatch(str);
            }
            public static bool CheckInputNumeric(string str)
            {
                System.Text.RegularExpressions.Regex reg1 = new System.Text.RegularExpressions.Regex("^.*[0-9]+.*$", System.Text.RegularExpressions.RegexOptions.Singleline);
                return reg1.IsMatch(str);
            }
            public static bool CheckInputKanaHalf(string str)
            {
                System.Text.RegularExpressions.Regex reg1 = new System.Text.RegularExpressions.Regex("^.*[｡-ﾟ]+.*$", System.Text.RegularExpressions.RegexOptions.Singleline);
                return reg1.IsMatch(str);
            }

            public static bool CheckInput2Byte(string str)
            {
                // True when the byte count differs from the length, as with any double-byte
                // character.
                return !IsHankaku(str);
            }

            public static bool CheckInputSymbol(string str)
            {
                //!, ", #, $, %, &, ', (, ), ~, |, `, @, :, /, ., ;, =, ^, -
                System.Text.RegularExpressions.Regex reg1 = new System.Text.RegularExpressions.Regex("^.*[!-/:-@\\[-`{-~]+.*$", System.Text.RegularExpressions.RegexOptions.Singleline);
                // Unlike the symbol pattern in BizDateTextBox.CheckAttribute, the first range here
                // runs to '/', so a slash counts as a symbol.
                return reg1.IsMatch(str);
            }

            public static bool CheckInputSpace(string str)
            {
                // In .NET, \s matches Unicode white space, so tabs, line breaks and a full-width
                // space all count as spaces.
                System.Text.RegularExpressions.Regex reg1 = new System.Text.RegularExpressions.Regex("^.*[\\s]+.*$");
                return reg1.IsMatch(str);
            }

            public static string ToNarrowKatakana(string source)
            {
                string target = source;
                // ひらがなは半角化できないので、まず「ひらがな」⇒「カタカナ」
                target = SysTools.StringMapper.ToKatakana(target);
                // 「全角カタカナ」⇒「半角カタカナ」
                target = SysTools.StringMapper.ToNarrow(target);
                return target;
            }
    }
}
