// Stand-in for LVXHELPERLib of the KoryaV20 translation product, not the product:
// there is no translation engine, no UI language and no applet here. The engine keeps what it
// is set to and marks the text with it; the applets and dialogs write one line to standard output.
using System;
using System.Runtime.InteropServices;

namespace LVXHELPERLib
{
    public enum UILANGUAGETYPE { none }
    public enum UILANGUAGESHORTCUT { columnheader }
    public enum ExternalAppMode { EAM_Default }

    public class XlateHelper
    {
        //インストール済みのエンジンペアとスタイル（テストで差し替え可）
        public static string[] InstalledPairs =
            { "English to Japanese", "Japanese to English", "Chinese to Japanese", "Japanese to Chinese" };
        public static string[] InstalledStyles = { "Normal", "Formal" };

        private string fPair;
        private string fStyle;
        private int fModeHTML;

        //"Source to Target" の二言語
        internal static string[] PairLanguages(string pair)
        {
            return pair.Split(new string[] { " to " }, StringSplitOptions.None);
        }

        public int IsEngineAvailable(string pair)
        {
            return Array.IndexOf(InstalledPairs, pair) >= 0 ? 1 : 0;
        }

        public string GetUILanguageName(string language, UILANGUAGETYPE type, UILANGUAGESHORTCUT shortcut)
        {
            return language;
        }

        public string GetUILanguagePair(string pair, UILANGUAGESHORTCUT shortcut)
        {
            return pair;
        }

        public object GetPrefsNames(string pair)
        {
            return (string[])InstalledStyles.Clone();
        }

        public object GetUIPrefsNames2(string pair, object names)
        {
            return names;
        }

        public void SetEnginePairAndPrefs(string pair, string style)
        {
            if (IsEngineAvailable(pair) == 0)
                throw new COMException("Engine is not installed: " + pair);
            fPair = pair;
            fStyle = style;
        }

        public void SetModeHTML(int mode)
        {
            fModeHTML = mode;
        }

        public string SyncTranslate(string text)
        {
            return "[" + fPair + "/" + fStyle + "/" + fModeHTML + "] " + text;
        }

        public void LaunchKoryaAppletEx(string progId, int both, string text, string pair, string style)
        {
            Console.WriteLine("LaunchKoryaAppletEx: " + progId + ", " + both + ", " + text + ", " + pair + ", " + style);
        }

        public void ShowTranslationStyleManager(int mode, int parent, string pair, string style)
        {
            Console.WriteLine("ShowTranslationStyleManager: " + mode + ", " + parent + ", " + pair + ", " + style);
        }

        public void EditProductPreferences()
        {
            Console.WriteLine("EditProductPreferences");
        }

        //日中韓の言語とそれ以外で別のフォント
        public void GetDefaultFontName(string pair, ref string sourceFont, ref string targetFont)
        {
            string[] languages = PairLanguages(pair);
            sourceFont = FontFor(languages[0]);
            targetFont = FontFor(languages[languages.Length - 1]);
        }

        private static string FontFor(string language)
        {
            bool asian = language == "Japanese" || language.StartsWith("Chinese") || language == "Korean";
            return asian ? "MS Gothic" : "Arial";
        }
    }

    public class VBAHelper
    {
        //キャンセルダイアログ（0: キャンセル）
        private static int fCancel = 0;

        public int bCancel
        {
            get { return fCancel; }
            set { fCancel = value; }
        }

        public void ShowCancelDialog(string caption)
        {
            Console.WriteLine("ShowCancelDialog: " + caption);
            fCancel = 1;
        }

        public void HideCancelDialog()
        {
            Console.WriteLine("HideCancelDialog");
            fCancel = 0;
        }
    }
}
