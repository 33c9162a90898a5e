/*
 * Keeps the current translation engine selection (pair, source, target, style) together with
 * parallel lists of internal names and display names, and passes that selection to helper objects
 * that translate text, show a cancel dialog and launch companion applications by ProgID. The
 * selection is loaded from and saved to a per-user registry key, while product and help data is
 * read from the local-machine registry; it also registers the path of a Chrome native messaging
 * host manifest. The usual order is LoadEngineStatus, then InitializeEngines, then
 * InitializeStyles; the index, name, translate and Launch members then work on that state, and
 * SaveEngineStatus writes it back. Most public methods catch every exception and report failure as
 * false, 0, "" or an unchanged ref value instead of throwing.
 */
using System;

using System.Windows.Forms;

using Microsoft.Win32;
using DalleTia.Interfaces;

using FILTERLANGUAGESLib;
using LVXHELPERLib;
using TAROHELPERLib;
using TranslatorAssistantLib;
namespace CommonLibrary
{
    /// <summary>
    /// Each instance owns its own helper objects and selection fields and nothing is static, so two
    /// instances hold separate selections that only meet through the registry.
    /// </summary>
    public class CommonLib
    {


        #region "members"
        //---------------------
        // 共通
        //---------------------
        //製品
        private const string PRODUCTID = "KoryaV20";
        private const string PRODUCTKEY = "K20";
        //翻訳ビューア起動
        private const string fProgID_TranslationAssistantLight = "K20TranslatorAssistantLight.Application";
        //辞書ビューア起動
        private const string fProgID_DictionaryBrowserLight = "K20DictionaryBrowserLight.Application";
        //キーワード検索起動
        private const string fProgID_SearchTranslator = "K20SearchTranslator.Application";
        //翻訳スタイル登録
        private const string fProgID_TranslationStyleManager = "K20TranslationStyleManager.Application";
        //音声読み上げASP(未使用)
        private const string fProgID_Agent = "K20Agent.LVSpeech";
        //翻訳アシスタント起動
        private const string fProgID_TranslationAssistant = "K20TranslationAssistant.Application";

        //エンジン設定CO
        private LVXHELPERLib.XlateHelper fXlateHelper;
        //フィルタリング言語CO
        private FILTERLANGUAGESLib.FilterLanguagePair fFilterLang;
        //VBAヘルパーCO
        private LVXHELPERLib.VBAHelper fVBAHelper;
        //アマイドライブ用ヘルパーCO
        private TAROHELPERLib.HelperCom fTaroHelper;
        //翻訳アシスタント
        private TranslatorAssistantLib.TranslationAssistantApplication fTranslatorAssistant;

        //---------------------
        // Extention
        //---------------------
        //翻訳時、最後に使ったエンジン/スタイルの保存キー
        private const string fStatusRegistryKey = "Software\\DalleTia_Corp\\KoryaV20\\Chrome";
        //最後に使ったエンジンペア     
        private const string fEnginePairName = "EnginePair";
        //最後に使ったとエンジンソース     
        private const string fEngineSourceName = "EngineSource";
        //最後に使ったとエンジンターゲット     
        private const string fEngineTargetName = "EngineTarget";
        //最後に使ったとエンジンスタイル       
        private const string fEngineStyleName = "EngineStyle";

        //Chromeネイティブ呼び出し付きアドインのレジストリキー
        private const string CHROME_NATIVEMESSAGINGHOSTS = "Software\\Google\\Chrome\\NativeMessagingHosts";
        //Chromeネイティブ呼び出しプログラムのレジストリキー
        private const string CHROME_NATIVEKEY = "jp.co.dalletia.trans.korya";

        //ヘルプ情報のフォルダ名
        private const string fHelpInfoName = "InstallFolder";

        //Agent Speechアドインの起動引数
        private const string c_execTranslatorAssistantLight = "\\K20TranslatorAssistantLightApp.exe";
        
        //プロダクト管理キー
        private const string fHelpInfoKey = "SOFTWARE\\DalleTia_Corp\\KoryaV20";
        /// <summary>
        /// Parent key whose subkeys GetSubKeyNames lists and under which InstalledInfo looks up a
        /// product; fHelpInfoKey above is one product key beneath it.
        /// </summary>
        private const string fDalleTiaCorpKey = "SOFTWARE\\DalleTia_Corp";
        
        //ポップアップ検索
        private const string fExtentionPopupName = "PopupSearch";

        private DalleTia.Interfaces.ModuleInfo m_moduleInfo = null;

		//翻訳ステータス
		private bool g_TranslationOK;
        //エンジンステータス
        private string fEnginePair;         //エンジンペア
        /// <summary>
        /// Source and target are kept in step with fEnginePair either by EnginePairToSourceTarget
        /// or by rebuilding the pair as source + " to " + target; the setters of the Current
        /// properties change one field without touching the others.
        /// </summary>
        private string fSourceLanguage;     //エンジンソース
        private string fTargetLanguage;     //エンジンターゲット
        private string fEngineStyle;        //エンジンスタイル

        //エンジンリスト
        private Array fEnginePairs = null;      //エンジンペア
        /// <summary>
        /// Internal names from the filter and style helpers; these are what IsEngineAvailable,
        /// SyncTranslate and the Launch calls receive. They stay null until InitializeEngines or
        /// InitializeStyles runs, so the Count properties throw NullReferenceException before that.
        /// </summary>
        private Array fSourceLanguages = null;  //エンジンソース
        private Array fTargetLanguages = null;  //エンジンターゲット
        private Array fEngineStyles = null;     //エンジンスタイル
        //エンジンリスト(UI)
        private Array fEnginePairsUI = null;    //エンジンペア
        /// <summary>
        /// Display names built from the internal lists in the same index order, so index i of a UI
        /// array names entry i of its internal array; the GetEngine*Name methods read these.
        /// </summary>
        private Array fSourceLanguagesUI = null;//エンジンソース
        private Array fTargetLanguagesUI = null;//エンジンターゲット
        private Array fEngineStylesUI = null;   //エンジンスタイル
        #endregion

        #region "constructor"
        // Constructor
        public CommonLib()
        {
            // g_TranslationOK becomes true only when all four helpers are created; if one
            // constructor throws, the remaining fields stay null, the message goes to the console
            // and the instance is still returned.
            try
            {
                fXlateHelper = new LVXHELPERLib.XlateHelper();
                fFilterLang = new FILTERLANGUAGESLib.FilterLanguagePair();
                fVBAHelper = new LVXHELPERLib.VBAHelper();
                fTaroHelper = new TAROHELPERLib.HelperCom();
                g_TranslationOK = true;
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }

        #endregion

        #region "general"



        //---------------------
        // 共通
        //---------------------
        //--[default]-------------
        // エンジン文字列	≫	エンジンソース、エンジンターゲット
        //------------------------
        private void EnginePairToSourceTarget()
        {
            //エンジン文字列から、SourceLanguageとTargetLanguageを求める
            int depos = fEnginePair.IndexOf(' ');
            // Splits at the first and last space: "English to Japanese" has spaces at 7 and 10,
            // giving "English" and "Japanese". A pair with no space makes IndexOf return -1 and
            // Substring(0, -1) throw ArgumentOutOfRangeException, which propagates to the caller.
            fSourceLanguage = fEnginePair.Substring(0, depos);
            depos = fEnginePair.LastIndexOf(' ');
            fTargetLanguage = fEnginePair.Substring(depos + 1);
        }


        //--[default]-------------
        // エンジンペア・ソース・ターゲット設定
        //------------------------
        public bool InitializeEngines(bool isExJonly)
        {

            // Reads fEnginePair, so LoadEngineStatus or CurrentEnginePair should have set it
            // first. Any exception, including a null list from the filter helper, is caught and
            // gives false; every other path returns true, even when no available pair was found.
            try
            {
                //エンジンが設定されているか
                if (isExJonly)
                {
                    // Fixed two-entry lists replace the filter helper's lists when isExJonly is
                    // set; their length of 2 sends execution to the two-pair branch below.
                    Array enginePairs = Array.CreateInstance(typeof(string), 2);
                    Array sourceLanguages = Array.CreateInstance(typeof(string), 2);
                    Array targetLanguages = Array.CreateInstance(typeof(string), 2);
                    enginePairs.SetValue("English to Japanese", 0);
                    enginePairs.SetValue("Japanese to English", 1);
                    sourceLanguages.SetValue("English", 0);
                    targetLanguages.SetValue("English", 0);
                    sourceLanguages.SetValue("Japanese", 1);
                    targetLanguages.SetValue("Japanese", 1);
                    fEnginePairs = enginePairs;
                    fSourceLanguages = sourceLanguages;
                    fTargetLanguages = targetLanguages;
                }
                else
                {
                    // Source and target lists are both filled from GetFilteringLanguages, so they
                    // hold the same languages in the same order.
                    fEnginePairs = (Array)(fFilterLang.GetFilteringLanguagePairs());
                    fSourceLanguages = (Array)(fFilterLang.GetFilteringLanguages());
                    fTargetLanguages = (Array)(fFilterLang.GetFilteringLanguages());
                }
                // The branch is chosen by pair count: more than two builds display names for every
                // source, target and pair; exactly two builds them for both pairs; one selects
                // that pair directly; zero clears the selection.
                if (fEnginePairs.Length > 2)
                {
                    //エンジン選択している場合
                    //fEnginePairs > fSourceLanguages + fTargetLanguage
                    //Engine Source
                    int sougen = 0;   //O-(n-1)まで
                    int sakigen = 0;  //O-(n-1)まで
                    int endval = 0;   //O-(n-1)まで

                    // The counters index the UI arrays in step with foreach over the internal
                    // arrays, keeping the parallel order that the Selected and Get*Name members
                    // depend on.
                    fSourceLanguagesUI = Array.CreateInstance(typeof(string), fSourceLanguages.Length);

                    foreach (string every in fSourceLanguages)
                    {
                        fSourceLanguagesUI.SetValue(fXlateHelper.GetUILanguageName(every,
                            UILANGUAGETYPE.none, UILANGUAGESHORTCUT.columnheader), sougen);
                        sougen++;
                    }
                    //Engine Target
                    fTargetLanguagesUI = Array.CreateInstance(typeof(string), fTargetLanguages.Length);
                    foreach (string every in fTargetLanguages)
                    {
                        fTargetLanguagesUI.SetValue(fXlateHelper.GetUILanguageName(every,
                            UILANGUAGETYPE.none, UILANGUAGESHORTCUT.columnheader), sakigen);
                        sakigen++;
                    }
                    //Engine Pair

                    fEnginePairsUI = Array.CreateInstance(typeof(string), fEnginePairs.Length);
                    foreach (string every in fEnginePairs)
                    {

                        // GetUILanguagePair turns one internal pair string into its display text,
                        // giving one entry per pair.
                        fEnginePairsUI.SetValue(fXlateHelper.GetUILanguagePair(every, UILANGUAGESHORTCUT.columnheader),
                            endval);
                        endval++;
                    }

                    //前回エンジン（シリアル）が利用不可なら、
                    //変更可能なソースをスキャンして、変更する
                    if (fXlateHelper.IsEngineAvailable(fEnginePair) == 0)
                    {
                        // Tries each source and target combination in list order and keeps the
                        // first the helper reports available; with sources {English, French} and
                        // the same targets it tests "English to English", then "English to
                        // French", and stops at the first non-zero answer. If none is available,
                        // fEnginePair keeps the last combination tried and source and target stay
                        // unchanged.
                        foreach (string sline in fSourceLanguages)
                        {
                            foreach (string tline in fTargetLanguages)
                            {
                                fEnginePair = sline + " to " + tline;
                                if (fXlateHelper.IsEngineAvailable(fEnginePair) != 0)
                                {
                                    fSourceLanguage = sline;
                                    fTargetLanguage = tline;

                                    // Returning here skips nothing, because all three UI arrays
                                    // were already built above.
                                    return true;

                                }
                            }
                        }
                    }

                }
                else if (fEnginePairs.Length == 2)
                {
                    //エンジン選択している場合
                    //fEnginePairs > fSourceLanguages + fTargetLanguage
                    //Engine Source
                    int sougen = 0;   //O-(n-1)まで
                    int sakigen = 0;  //O-(n-1)まで

                    // Source and target display lists are built as in the branch above; their
                    // lengths come from the language lists, not from the pair count.
                    fSourceLanguagesUI = Array.CreateInstance(typeof(string), fSourceLanguages.Length);

                    foreach (string every in fSourceLanguages)
                    {
                        fSourceLanguagesUI.SetValue(fXlateHelper.GetUILanguageName(every,
                            UILANGUAGETYPE.none, UILANGUAGESHORTCUT.columnheader), sougen);
                        sougen++;
                    }
                    //Engine Target
                    fTargetLanguagesUI = Array.CreateInstance(typeof(string), fTargetLanguages.Length);
                    foreach (string every in fTargetLanguages)
                    {
                        fTargetLanguagesUI.SetValue(fXlateHelper.GetUILanguageName(every,
                            UILANGUAGETYPE.none, UILANGUAGESHORTCUT.columnheader), sakigen);
                        sakigen++;
                    }
                    //Engine Pair
                    //EnginePairsは、u⇔JしかないのでU to J⇔J to Uの２つしかないようだ・・。疑問
                    // 入りを制限して（法務は二つしかない。ESS版は6種類
                    fEnginePairsUI = Array.CreateInstance(typeof(string), 2);
                    //多くの言語から多くの言語は、「フランス語から日本語へ翻訳」となる
                    fEnginePairsUI.SetValue(fXlateHelper.GetUILanguagePair((string)fEnginePairs.GetValue(0), 
                        UILANGUAGESHORTCUT.columnheader), 0);
                    // Only entries 0 and 1 are converted, matching the branch condition of exactly
                    // two pairs.
                    fEnginePairsUI.SetValue(fXlateHelper.GetUILanguagePair((string)fEnginePairs.GetValue(1),
                        UILANGUAGESHORTCUT.columnheader), 1);
                    //前回エンジン（シリアル）が利用不可なら、
                    //変更可能なソースをスキャンして、変更する
                    if (fXlateHelper.IsEngineAvailable(fEnginePair) == 0)
                    {
                        // Unlike the branch above, this fallback searches the pair list itself and
                        // derives source and target from the first available pair; if none is
                        // available the stored pair and languages are kept.
                        foreach (string pline in fEnginePairs)
                        {
                            if (fXlateHelper.IsEngineAvailable(pline) != 0)
                            {
                                fEnginePair = pline;
                                EnginePairToSourceTarget(); //基本はsource to target
                                break;

                            }
                        }
                    }

                }
                else if (fEnginePairs.Length == 1) //エンジンが１つ
                {
                    // With a single pair the stored selection is replaced outright without an
                    // availability check; the source and target UI arrays are not rebuilt in this
                    // branch.
                    fEnginePairsUI = Array.CreateInstance(typeof(string), 1);
                    fEnginePairsUI.SetValue(fXlateHelper.GetUILanguagePair((string)fEnginePairs.GetValue(0),
                        UILANGUAGESHORTCUT.columnheader), 0);
                    fEnginePair = (string)fEnginePairs.GetValue(0);
                    EnginePairToSourceTarget(); //基本はsource to target

                }
                else //エンジンが０
                {
                    // With no pairs, empty strings stand for no selection; SelectedEnginePair then
                    // reports 0 because IndexOf on the empty list gives -1.
                    fEnginePairsUI = Array.CreateInstance(typeof(string), 0);
                    fEnginePair = "";
                    fSourceLanguage = "";
                    fTargetLanguage = "";

                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        //--[default]-------------
        // エンジンスタイル
        //------------------------
        public bool InitializeStyles()
        {
            // Style lists are requested for whichever pair fEnginePair holds when this runs; the
            // Set*Index methods clear fEngineStyle but do not rebuild these lists.
            try
            {
                if (fXlateHelper.IsEngineAvailable(fEnginePair) == 0)
                {
                    //ペアが使えない場合は辞書
                    fEngineStyles = Array.CreateInstance(typeof(string), 0);
                    // An unavailable pair gets empty style lists, so EngineStyleCount is 0 and
                    // fEngineStyle keeps its current value.
                    fEngineStylesUI = Array.CreateInstance(typeof(string), 0);
                    

                }
                else
                {
                    fEngineStyles = (Array)fXlateHelper.GetPrefsNames(fEnginePair);
                    // The display names are requested with the internal names as input, so both
                    // arrays follow the same order.
                    fEngineStylesUI = (Array)fXlateHelper.GetUIPrefsNames2(fEnginePair, fEngineStyles);



                    //前回エンジン（シリアル）が利用不可なら、
                    //変更可能なスタイルのノーマル
                    if (fEngineStyle == "")
                    {
                        // An empty style picks the first internal style; if the helper returned no
                        // styles, GetValue(0) throws IndexOutOfRangeException and the method
                        // returns false. A null fEngineStyle does not equal "" and is left as it
                        // is.
                        fEngineStyle = (string)fEngineStyles.GetValue(0);
                    }

                }
            }
            catch (Exception)
            {
                return false;

            }
            return true;
        }
        #endregion

        #region "Registry"

        //--[default]-------------
        // レジストリ
        //------------------------
        //--[common]--------------
        //--[詳細]----------------set
        // 最後に使ったエンジン/スタイルの値を保存する
        //
        //--[引数]----------------
        //subkey	    設定保存のサブキー		String
        //------------------------
        //--[default]-------------
        // エンジン設定取得
        //------------------------
        public void LoadEngineStatus(string subkey)
        {
            //この初期値が無ければ・・(初期ペア）
            fEnginePair = "English to Japanese";
            // Defaults are set before the registry read so that a missing value, or a failure
            // part-way through, still leaves a usable pair.
            fSourceLanguage = "English";
            fTargetLanguage = "Japanese";
            fEngineStyle = "";
            try
            {
                string loadKeyString = fStatusRegistryKey + "\\" + subkey;
                // CreateSubKey opens the status key plus "\" + subkey under HKEY_CURRENT_USER,
                // creating it if absent, so on first run the key is empty and each GetValue
                // returns the default passed in.
                RegistryKey pKey = Registry.CurrentUser.CreateSubKey(loadKeyString,
                   RegistryKeyPermissionCheck.ReadWriteSubTree);

                // A stored value that is not a string makes the cast throw; the catch then leaves
                // the fields read so far and the defaults for the rest.
                fEnginePair = (string)pKey.GetValue(fEnginePairName, fEnginePair);
                fSourceLanguage = (string)pKey.GetValue(fEngineSourceName, fSourceLanguage);
                fTargetLanguage = (string)pKey.GetValue(fEngineTargetName, fTargetLanguage);
                fEngineStyle = (string)pKey.GetValue(fEngineStyleName, fEngineStyle);

                pKey.Close();
            }
            catch
            {

            }
        }
        //--[default]-------------
        // エンジン設定保存
        //------------------------
        public void SaveEngineStatus(string subkey)
        {
            try
            {
                // Writes to the same key LoadEngineStatus reads, so the same subkey round-trips
                // the selection; a null field makes SetValue throw, the remaining values are not
                // written and the exception is swallowed.
                string newKeyString = fStatusRegistryKey + "\\" + subkey;
                RegistryKey pKey = Registry.CurrentUser.CreateSubKey(newKeyString,
                   RegistryKeyPermissionCheck.ReadWriteSubTree);

                pKey.SetValue(fEnginePairName, fEnginePair);
                pKey.SetValue(fEngineSourceName, fSourceLanguage);
                pKey.SetValue(fEngineTargetName, fTargetLanguage);
                pKey.SetValue(fEngineStyleName, fEngineStyle);

                pKey.Close();
            }
            catch
            {
            }
        }

        //--[default]-------------
        // アイコン配置設定
        //------------------------
        public void GetConfig(string valuename, ref string value)
        {
            try
            {
                // value is both the default and the result: it is overwritten only when valuename
                // exists under the Config subkey and stays untouched on any failure.
                string newKeyString = fStatusRegistryKey + "\\Config";
                RegistryKey pKey = Registry.CurrentUser.CreateSubKey(newKeyString,
                   RegistryKeyPermissionCheck.ReadWriteSubTree);

                value = (string)pKey.GetValue(valuename, value);

                pKey.Close();
            }
            catch
            {
            }
        }
        //--[default]-------------
        // 製品設定
        //------------------------
        public void SetConfig(string valuename, string value)
        {
            try
            {
                // Writes to the Config subkey that GetConfig reads; failures are ignored and no
                // result is returned.
                string newKeyString = fStatusRegistryKey + "\\Config";
                RegistryKey pKey = Registry.CurrentUser.CreateSubKey(newKeyString,
                   RegistryKeyPermissionCheck.ReadWriteSubTree);

                pKey.SetValue(valuename, value);

                pKey.Close();
            }
            catch
            {
            }

        }

        //--[default]-------------
        // 製品設定
        //------------------------
        public void GetProductName(string valuename, ref string value)
        {
            try
            {
                string newKeyString = fHelpInfoKey + "\\ProductInfo";
                // OpenSubKey opens the key read-only under HKEY_LOCAL_MACHINE and returns null
                // when it is absent; the resulting NullReferenceException is caught, so value
                // keeps what the caller passed.
                RegistryKey pKey = Registry.LocalMachine.OpenSubKey(newKeyString);

                value = (string)pKey.GetValue(valuename, value);

                pKey.Close();
            }
            catch
            {
            }

        }        
        //--[default]-------------
        // Chrome完全呼び出し元Json取得
        //------------------------
        public void SetChromeNativeMessage(string calljsonpath)
        {
            try
            {
                // Chrome on Windows finds a native messaging host through the default value of a
                // key named after the host under NativeMessagingHosts, which holds the manifest
                // JSON path; the empty name in SetValue selects that default value.
                string newKeyString = CHROME_NATIVEMESSAGINGHOSTS + "\\" + CHROME_NATIVEKEY;
                RegistryKey pKey = Registry.CurrentUser.CreateSubKey(newKeyString,
                   RegistryKeyPermissionCheck.ReadWriteSubTree);

                pKey.SetValue("", calljsonpath);

                pKey.Close();
            }
            catch
            {
            }

        }
        #endregion

        #region "TranslationEngine"
        //--[default]-------------
        // HTMLコード翻訳モード
        //------------------------
        public bool SetModeHTML(int nMode)
        {
            try
            {
                // True only when the helper exists and the call did not throw; the mode stays set
                // on the shared helper, unlike the two-argument SyncTranslate, which resets it to
                // 0.
                if (fXlateHelper != null)
                {
                    fXlateHelper.SetModeHTML(nMode);
                    return true;
                }
            }
            catch
            {

            }
            return false;
        }
        #endregion

#region "Product"
        //------
        // SubKeyNames	DalleTia_Corpキー
        //--[default]-------------
        // レジストリ
        //------------------------
        public int GetSubKeyNames(ref string[] arySubKeyNames)
        {
            int ret = 0;
            try
            {

                // Returns 1 with the names of all subkeys under the company key, or 0 when the key
                // is missing or reading fails, in which case arySubKeyNames is not changed.
                RegistryKey pKey = Registry.LocalMachine.OpenSubKey(fDalleTiaCorpKey);

                if (pKey != null)
                {
                    //サブキーを探し
                    arySubKeyNames = pKey.GetSubKeyNames();

                    pKey.Close();
                    ret = 1;
                }

            }
            catch
            {

            }
            return ret;
        }
        //--[default]-------------
        // プロダクト情報取得
        //------------------------
        public int InstalledInfo(string productkey, string valuename, ref string value)
        {
            int ret = 0;
            try
            {
                // productkey selects a subkey under the company key, so "KoryaV20" gives the same
                // ProductInfo key that GetProductName reads. The result is 1 whenever the key
                // opens, even when valuename is absent and value keeps its default.
                RegistryKey pKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\DalleTia_Corp\\" + productkey + "\\ProductInfo");
                if (pKey != null)
                {

                    value = (string)pKey.GetValue(valuename, value);

                    pKey.Close();
                    ret = 1;
                }
            }
            catch
            {
            }
            return ret;

        }



#endregion

#region "common"
        #region "property"
        //翻訳アシスタントのProg ID
        //既存のプロパティのため残す
        public string TranslationAssistantProgID
        {
            get { return fProgID_TranslationAssistant; }
        }

        //エンジン利用可否
        public Boolean EngineAvailable
        {
            // Asks the helper on each read; any non-zero result counts as available, so the answer
            // follows the current fEnginePair, whatever it holds.
            get { return (fXlateHelper.IsEngineAvailable(fEnginePair) != 0); }
        }
        //音声読み上げ利用可否
        public Boolean AgentSpeechEnabled
        {
            // GetTypeFromProgID returns null when the ProgID is not registered, so this checks
            // registration without creating an object.
            get { return (Type.GetTypeFromProgID(fProgID_Agent) != null); }
        }
        //アジア圏言語の判定
        public Boolean IsDoubleBytesLanguage( string strLang )
        {
            // Exact, case-sensitive comparison against internal language names as used in pair
            // strings; any other value, including null, gives false.
            if ( strLang == "Japanese" ||
                 strLang == "Chinese" || strLang == "ChineseS" || strLang == "ChineseT" ||
                 strLang == "Korean" )
            {
                return true;
            }
            return false;
        }

        //翻訳OK/NG
        public bool IsTranslationOK()
        {
            // Reports the flag set by the constructor, SyncTranslate and IsCancel; SyncTranslate
            // sets it to false before translating and to true only when an exception is caught.
            return g_TranslationOK;
        }
        //推奨フォントの取得
        //
        //--[引数]----------------
        //SrcFont	    原文推奨フォント		String
        //DstFont	    訳文推奨フォント		String
        //------------------------
        //--[default]-------------
        // フォント取得
        //------------------------
        public Boolean GetSharedFontName(out string SrcFont, out string DstFont)
        {
            // Both outs start as "" so the caller gets defined strings even when the helper call
            // throws and false is returned.
            SrcFont = "";
            DstFont = "";
            try
            {
                fXlateHelper.GetDefaultFontName(fEnginePair, ref SrcFont, ref DstFont);
            }
            catch
            {
                return false;
            }

            return true;
        }
        //--[default]-------------
        // エンジンペアの数
        //------------------------
        //エンジンペアの総数
        public int EnginePairCount
        {
            // Throws NullReferenceException if InitializeEngines has not yet filled fEnginePairs.
            get { return fEnginePairs.Length; }
        }
        //--[default]-------------
        // エンジンペアの選択番号
        //------------------------
        //エンジンペアの選択番号
        public int SelectedEnginePair
        {
            get
            {
                // A selection absent from the list, such as a stored pair no longer offered, maps
                // to index 0 so a list control still gets a valid position; the source, target and
                // style indexes use the same fallback.
                int val = System.Array.IndexOf(fEnginePairs, fEnginePair);
                // Array.IndexOf の仕様上 val = -1 は有り得る
                if (val == -1)
                    val = 0;

                return val;
            }
        }

        //エンジンペアの現在選択状態
        public string CurrentEnginePair
        {
            // The setter stores the pair as given, without splitting it into source and target or
            // checking availability.
            get { return fEnginePair; }
            //toolstrip ブローカ対応
            set { fEnginePair = value; }
        }

        //--[default]-------------
        // エンジンソースの数
        //------------------------
        //エンジンソースの総数
        public int EngineSourceCount
        {
            get { return fSourceLanguages.Length; }
        }
        //--[default]-------------
        // エンジンソースの選択番号
        //------------------------
        //エンジンソースの選択番号
        public int SelectedEngineSource
        {
            get
            {
                int val = System.Array.IndexOf(fSourceLanguages, fSourceLanguage);
                // Array.IndexOf の仕様上 val = -1 は有り得る
                if (val == -1)
                    val = 0;

                return val;
            }
        }
        //エンジンソースの現在選択状態
        public string CurrentEngineSource
        {
            get { return fSourceLanguage; }
            //toolstrip ブローカ対応
            set { fSourceLanguage = value; }
        }
        //--[default]-------------
        // エンジンターゲットの数
        //------------------------
        //エンジンターゲットの総数
        public int EngineTargetCount
        {
            get { return fTargetLanguages.Length; }
        }

        //--[default]-------------
        // エンジンターゲットの選択番号
        //------------------------
        //エンジンターゲットの選択番号
        public int SelectedEngineTarget
        {
            get
            {
                int val = System.Array.IndexOf(fTargetLanguages, fTargetLanguage);
                // Array.IndexOf の仕様上 val = -1 は有り得る
                if (val == -1)
                    val = 0;

                return val;
            }
        }
        //エンジンターゲットの現在選択状態
        public string CurrentEngineTarget
        {
            get { return fTargetLanguage; }
            //toolstrip ブローカ対応
            set { fTargetLanguage = value; }
        }

        //--[default]-------------
        // エンジンペア名称取得
        //------------------------
        //エンジンペア名称取得
        //nは配列番号で渡さなければいけない
        public string GetEnginePairName(int index)
        {
            // index is a position in fEnginePairsUI, which InitializeEngines fills in the order of
            // fEnginePairs; an out-of-range index throws IndexOutOfRangeException, which is not
            // caught here.
            return (string)(fEnginePairsUI.GetValue(index));
        }
        //--[default]-------------
        // エンジンペア選択
        //------------------------
        //エンジンペアの設定
        public void SetEnginePairIndex(int selectedIndex)
        {
            // Clearing the style lets the next InitializeStyles pick the first style of the new
            // pair; the split then fills source and target, so index 1 of {"English to Japanese",
            // "Japanese to English"} gives source "Japanese" and target "English".
            fEnginePair = (string)fEnginePairs.GetValue(selectedIndex);
            fEngineStyle = "";
            EnginePairToSourceTarget(); //基本はsource to target
        }

        public void SetEnginePairIndexOutlook(int selectedIndex)
        {
            // Same as SetEnginePairIndex except that fEngineStyle is kept, so the style name
            // chosen for the previous pair stays selected.
            fEnginePair = (string)fEnginePairs.GetValue(selectedIndex);
            //10243の問題　英文⇔日本文でスペースが付加される問題？（＞＜
            EnginePairToSourceTarget(); //基本はsource to target
        }


        //--[default]-------------
        // エンジンソース名称取得
        //------------------------
        //エンジンソース名称取得
        public string GetEngineSourceName(int index)
        {
            // Reads fSourceLanguagesUI, which only the branches with two or more pairs build;
            // after a one- or zero-pair initialization it holds whatever an earlier call built, or
            // null.
            return (string)(fSourceLanguagesUI.GetValue(index));
        }

        //--[default]-------------
        // エンジンソース選択
        //------------------------
        //エンジンソースの設定
        public void SetEngineSourceIndex(int selectedIndex)
        {
            // The pair is rebuilt from the new source and the current target, so "French" and
            // "Japanese" give "French to Japanese"; its availability is not checked here, and the
            // style is cleared for the new pair.
            fSourceLanguage = (string)fSourceLanguages.GetValue(selectedIndex);

            //エンジンペアも探索して、返す
            fEnginePair = fSourceLanguage + " to " + fTargetLanguage;

            fEngineStyle = "";

        }
        //--[default]-------------
        // エンジンターゲット名称取得
        //------------------------
        //エンジンターゲット名称取得
        public string GetEngineTargetName(int index)
        {
            return (string)(fTargetLanguagesUI.GetValue(index));
        }

        //--[default]-------------
        // エンジンターゲット選択
        //------------------------
        //エンジンターゲットの設定
        public void SetEngineTargetIndex(int selectedIndex)
        {
            // Mirrors SetEngineSourceIndex: the new target is combined with the current source
            // into fEnginePair and the style is cleared.
            fTargetLanguage = (string)fTargetLanguages.GetValue(selectedIndex);

            //エンジンペアも探索して、返す
            fEnginePair = fSourceLanguage + " to " + fTargetLanguage;

            fEngineStyle = "";


        }

        //--[default]-------------
        // エンジンスタイルの数
        //------------------------
        //エンジンスタイルの総数
        public int EngineStyleCount
        {
            // Zero when InitializeStyles found the pair unavailable; throws NullReferenceException
            // before InitializeStyles has run.
            get { return fEngineStyles.Length; }
        }
        //--[default]-------------
        // エンジンスタイルの選択番号
        //------------------------
        //エンジンスタイルの選択番号
        public int SelectedEngineStyle
        {
            get
            {
                // With empty style lists the result is still 0, a position that has no entry in
                // fEngineStylesUI.
                int val = System.Array.IndexOf(fEngineStyles, fEngineStyle);
                // Array.IndexOf の仕様上 val = -1 は有り得る
                if (val == -1)
                    val = 0;

                return val;
            }
        }

        //エンジンスタイルの現在選択状態
        public string CurrentEngineStyle
        {
            get { return fEngineStyle; }
            //toolstrip ブローカ対応
            set { fEngineStyle = value; }
        }

        //--[default]-------------
        // エンジンスタイル名称取得
        //------------------------
        //エンジンスタイル名称取得
        //nはJUI用
        public string GetEngineStyleName(int index)
        {
            // index is a position in fEngineStylesUI, which InitializeStyles builds in the order
            // of fEngineStyles.
            return (string)(fEngineStylesUI.GetValue(index));
        }
        //--[default]-------------
        // エンジンスタイル選択
        //------------------------
        //エンジンスタイルの設定
        public void SetEngineStyleIndex(int selectedIndex)
        {
            // Stores the internal style name at that index; SyncTranslate and the Launch methods
            // pass it to the helper along with the pair.
            fEngineStyle = (string)fEngineStyles.GetValue(selectedIndex);
        }

        #endregion property

        #region "function"
        //--[default]-------------
        // 同期翻訳
        //------------------------
        public string SyncTranslate(string strSrc)
        {
            try
            {
                //変換OK/NG
                g_TranslationOK = false;
                // Pair and style are pushed to the shared helper before each translation, so
                // changes made through the setters take effect here. The flag stays false when
                // text is returned and becomes true, with "" returned, when the helper throws.
                fXlateHelper.SetEnginePairAndPrefs(fEnginePair, fEngineStyle);
                return fXlateHelper.SyncTranslate(strSrc);
            }
            catch
            {
                //変換OK/NG
                g_TranslationOK = true;
                return "";
            }
        }

        //--[default]-------------
        // HTMLコード付き翻訳
        //------------------------
        public string SyncTranslate(string strSrc, int nModeHTML)
        {
            try
            {
                //変換OK/NG
                g_TranslationOK = false;

                fXlateHelper.SetEnginePairAndPrefs(fEnginePair, fEngineStyle);
                String str = "";

                //XlateViaHTMLClip.dllと動挙動させるには、
                //SyncTransrate、SetModeHTML（0）、SetModeHTML(1)の順で処理しないと駄目
                //order（翻訳の精度に直結
                //tagdata:モードをXMLにすると精度が落ちる
                if (nModeHTML != 0)
                {
                    // The mode is set only around this one translation and reset to 0 afterwards,
                    // so later calls on the shared helper translate plain text; with nModeHTML of
                    // 0 the helper's current mode is used unchanged.
                    fXlateHelper.SetModeHTML(nModeHTML);
                    str = fXlateHelper.SyncTranslate(strSrc);
                    fXlateHelper.SetModeHTML(0);
                }
                else
                {
                    str = fXlateHelper.SyncTranslate(strSrc);
                }
                return str;
            }
            catch
            {
                //変換OK/NG
                g_TranslationOK = true;
                return "";
            }
        }

        //--[default]-------------
        // キャンセルダイアログ表示
        //------------------------
        public Boolean ShowCancelDialog()
        {
            try
            {
                // The dialog shows the display name of the current pair; if the pair is not in
                // fEnginePairs, IndexOf gives -1, GetValue(-1) throws, and false is returned
                // without showing anything.
                int val = System.Array.IndexOf(fEnginePairs, fEnginePair);
                string name = (string)fEnginePairsUI.GetValue(val);

                fVBAHelper.ShowCancelDialog(name);
            }
            catch
            {
                return false;
            }
            return true;

        }

        //--[default]-------------
        // キャンセルダイアログ非表示
        //------------------------
        public Boolean HideCancelDialog()
        {
            try
            {
                // False only when the helper call throws; nothing checks whether a dialog was
                // actually showing.
                fVBAHelper.HideCancelDialog();
            }
            catch
            {

                return false;
            }
            return true;
        }



        //--[default]-------------
        // 翻訳キャンセル状態の確認
        //------------------------
        public Boolean IsCancel()
        {
            Boolean bval = false;
            try
            {
                // The result is true when the helper's bCancel reads 0 and also when reading it
                // throws; in either case the translation flag is set to true.
                bval = (fVBAHelper.bCancel == 0);
            }
            catch
            {
                bval = true;
            }
            if (bval)
            {
                //変換OK/NG
                g_TranslationOK = true;
            }
            return bval;
        }

        //--[default]-------------
        // 翻訳アシスタント起動
        //------------------------
        public Boolean LaunchTranslationAssistant(string s)
        {
            try
            {
                // Passes mode 0, the text and the current pair and style, so the assistant opens
                // with the same engine selection as this instance.
                fXlateHelper.LaunchKoryaAppletEx(fProgID_TranslationAssistant,
                     0, s, fEnginePair, fEngineStyle);
            }
            catch
            {
                return false;
            }
            return true;
        }

        //--[default]-------------
        // 翻訳ビューア起動
        //------------------------
        public Boolean LaunchTranslationViewer(string s)
        {
            try
            {
                fXlateHelper.LaunchKoryaAppletEx(fProgID_TranslationAssistantLight,
                     0, s, fEnginePair, fEngineStyle);
            }
            catch
            {
                return false;
            }
            return true;
        }

        //--[default]-------------
        // 翻訳ビューア</BOTH>付き起動
        //------------------------
        //Word VBA用
        public Boolean LaunchTranslationViewer2(string s, int both)
        {
            try
            {
                // Same as LaunchTranslationViewer except that both is passed where the other
                // launch methods pass 0.
                fXlateHelper.LaunchKoryaAppletEx(fProgID_TranslationAssistantLight,
                     both, s, fEnginePair, fEngineStyle);
            }
            catch
            {
                return false;
            }
            return true;
        }

        //--[default]-------------
        // 辞書ビューア起動
        //------------------------
        public Boolean LaunchDictionaryViewer(string s)
        {
            try
            {
                fXlateHelper.LaunchKoryaAppletEx(fProgID_DictionaryBrowserLight,
                     0, s, fEnginePair, fEngineStyle);
            }
            catch
            {
                return false;
            }
            return true;
        }

        //--[default]-------------
        // 辞書ビューア起動
        //
        //リアルタイム翻訳起動
        //------------------------
        public Boolean LaunchSearchTranslation(string s)
        {
            try
            {
                // Uses the search translator ProgID with the same arguments as the viewer
                // launches.
                fXlateHelper.LaunchKoryaAppletEx(fProgID_SearchTranslator,
                     0, s, fEnginePair, fEngineStyle);
            }
            catch
            {
                return false;
            }
            return true;
        }

        //--[default]-------------
        // 音声読み上げアドイン起動
        //（翻訳アシスタントにロジヴォックス連携)
        //------------------------
        public Boolean LaunchAddinSpeech(string s)
        {
            try
            {
                // Null or empty text skips the speech call and still returns true; only a throwing
                // helper call gives false.
                if ( s!= null && s.Length > 0 )
                {
                    //バージョンは非推奨なので、選択言語の読み上げに変えてある
                    fTaroHelper.LVSpeechWithSelectLanguage(s);

                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        //--[default]-------------
        // 翻訳スタイルマネージャ起動
        //------------------------
        public Boolean LaunchStyleManager(string s)
        {
            try
            {
                // The s argument is not passed on; the manager receives the default external-app
                // mode as an int, 0, and the current pair and style.
                fXlateHelper.ShowTranslationStyleManager((int)ExternalAppMode.EAM_Default, 0,
                    fEnginePair, fEngineStyle);
            }
            catch
            {
                return false;
            }
            return true;
        }

        //--[default]-------------
        // 製品設定（フォント）起動
        //------------------------
        public Boolean LaunchFontPrefsEditor()
        {
            try
            {
                fXlateHelper.EditProductPreferences();
            }
            catch
            {
                return false;
            }
            return true;
        }

        //--[default]-------------
        // ヘルプ起動
        //------------------------
        public Boolean LaunchHtmlHelp(string file, string contents)
        {
            try
            {
                // The install folder comes from HKEY_LOCAL_MACHINE; a missing key or value makes a
                // following line throw, and the method returns false.
                RegistryKey pKey = Registry.LocalMachine.OpenSubKey(fHelpInfoKey);
                string ipath = (string)pKey.GetValue(fHelpInfoName);
                pKey.Close();
                // Plain concatenation, so file must start with a backslash: "\x.chm" gives
                // "<install>\AddinFiles\x.chm"; contents names the topic that Help.ShowHelp opens.
                string hfull = ipath + "\\AddinFiles" + file;
                Help.ShowHelp(null, hfull, HelpNavigator.Topic, contents);

            }
            catch
            {
                return false;
            }
            return true;
        }

        public bool SendToTA(string src)
        {
            try
            {
                // Null or empty text counts as success without launching anything; otherwise this
                // matches LaunchTranslationAssistant, reading pair and style through the Current
                // properties.
                if (string.IsNullOrEmpty(src))
                    return true;

                fXlateHelper.LaunchKoryaAppletEx(TranslationAssistantProgID,
                    0,
                    src,
                    CurrentEnginePair,
                    CurrentEngineStyle);
            }
            catch
            {
                return false;
            }
            return true;
        }


#endregion function
#endregion "common"


    }
}
