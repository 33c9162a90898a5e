using System;
using System.IO;
using CommonLibrary;
using LVXHELPERLib;
using Microsoft.Win32;
using Xunit;

// The stand-ins' installed pairs, the console and the registry are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CommonLibrary.Tests
{
    public class CommonLibTests : IDisposable
    {
        /// <summary>
        /// Status saved under the name "Tests" is stored here, as the fallback test shows by
        /// writing EnginePair into it. The constructor deletes this key with throwing turned off,
        /// so a missing key is not an error.
        /// </summary>
        private const string StatusKey = "Software\\DalleTia_Corp\\KoryaV20\\Chrome\\Tests";
        /// <summary>
        /// Product key under the local machine. The product and help tests write to it, so they
        /// need the right to change that hive.
        /// </summary>
        private const string ProductKey = "SOFTWARE\\DalleTia_Corp\\KoryaV20";

        /// <summary>
        /// Taken when the test object is built, before any test replaces the static array, so
        /// Dispose can put the original array back.
        /// </summary>
        private readonly string[] fPairs = XlateHelper.InstalledPairs;

        public CommonLibTests()
        {
            Registry.CurrentUser.DeleteSubKeyTree(StatusKey, false);
        }

        public void Dispose()
        {
            XlateHelper.InstalledPairs = fPairs;
        }

        // As a caller starts: the status saved last, then the engines and styles.
        private static CommonLib Engines(bool isExJonly = false)
        {
            CommonLib lib = new CommonLib();
            lib.LoadEngineStatus("Tests");
            // Both initializers are expected to return true even when no pair is installed, and
            // the fallback test relies on this.
            Assert.True(lib.InitializeEngines(isExJonly));
            Assert.True(lib.InitializeStyles());
            return lib;
        }

        private static void AssertStatus(CommonLib lib, string pair, string source, string target, string style)
        {
            Assert.Equal(pair, lib.CurrentEnginePair);
            Assert.Equal(source, lib.CurrentEngineSource);
            Assert.Equal(target, lib.CurrentEngineTarget);
            Assert.Equal(style, lib.CurrentEngineStyle);
        }

        private static string Output(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try { action(); }
            finally { Console.SetOut(console); }
            return output.ToString();
        }

        [Fact]
        public void SavedStatusIsLoadedByANewCommonLib()
        {
            CommonLib lib = Engines();
            // Index 3 is "Japanese to Chinese" in the installed order. The styles are rebuilt for
            // the new pair before a style is picked, and a fresh library then reads back what was
            // saved.
            lib.SetEnginePairIndex(3);
            lib.InitializeStyles();
            lib.SetEngineStyleIndex(1);
            lib.SaveEngineStatus("Tests");

            AssertStatus(Engines(), "Japanese to Chinese", "Japanese", "Chinese", "Formal");
        }

        [Fact]
        public void StatusNeverSavedGivesEnglishToJapanese()
        {
            // InitializeEngines is not called here, so the loaded defaults are seen directly:
            // English to Japanese, with an empty style.
            CommonLib lib = new CommonLib();
            lib.LoadEngineStatus("Tests");
            AssertStatus(lib, "English to Japanese", "English", "Japanese", "");
        }

        [Fact]
        public void EnginesListInstalledPairsAndLanguages()
        {
            CommonLib lib = Engines();
            // The four installed pairs yield three distinct languages on each side. Among the
            // sources the first-seen order is English, Japanese, Chinese, so source index 2 is
            // Chinese.
            Assert.Equal(4, lib.EnginePairCount);
            Assert.Equal(3, lib.EngineSourceCount);
            Assert.Equal(3, lib.EngineTargetCount);
            Assert.Equal("Chinese to Japanese", lib.GetEnginePairName(2));
            Assert.Equal("Chinese", lib.GetEngineSourceName(2));
            Assert.Equal(0, lib.SelectedEnginePair);

            lib.SetEnginePairIndex(2);
            Assert.Equal("Chinese", lib.CurrentEngineSource);
            Assert.Equal("Japanese", lib.CurrentEngineTarget);
            Assert.Equal(2, lib.SelectedEnginePair);
            // Changing only the source builds the pair from the new source and the kept target,
            // giving "Japanese to Japanese" even though no such pair is installed. Setting target
            // index 2 (Chinese) then matches the installed pair at index 3, which becomes
            // selected.
            lib.SetEngineSourceIndex(1);
            Assert.Equal("Japanese to Japanese", lib.CurrentEnginePair);
            lib.SetEngineTargetIndex(2);
            Assert.Equal("Japanese to Chinese", lib.CurrentEnginePair);
            Assert.Equal(3, lib.SelectedEnginePair);

            // With isExJonly set, only the two pairs between English and Japanese remain, in
            // installed order.
            CommonLib ej = Engines(true);
            Assert.Equal(2, ej.EnginePairCount);
            Assert.Equal("English to Japanese", ej.GetEnginePairName(0));
            Assert.Equal("Japanese to English", ej.GetEnginePairName(1));
        }

        [Fact]
        public void EnginesFallBackWhenThePairIsNotInstalled()
        {
            Registry.CurrentUser.CreateSubKey(StatusKey).SetValue("EnginePair", "Korean to English");
            Assert.Equal("English to Japanese", Engines().CurrentEnginePair);

            // Each replacement of the static array lasts until Dispose. With a single pair
            // installed, that pair is chosen, including when isExJonly is set and the pair is
            // Japanese to English.
            XlateHelper.InstalledPairs = new[] { "Japanese to English" };
            CommonLib ej = Engines(true);
            Assert.Equal("Japanese to English", ej.CurrentEnginePair);
            Assert.Equal("Japanese", ej.CurrentEngineSource);

            XlateHelper.InstalledPairs = new[] { "Japanese to Chinese" };
            CommonLib one = Engines();
            Assert.Equal(1, one.EnginePairCount);
            Assert.Equal("Japanese to Chinese", one.CurrentEnginePair);
            Assert.Equal("Chinese", one.CurrentEngineTarget);

            // With nothing installed, both initializers still succeed, leaving an empty pair and
            // no styles.
            XlateHelper.InstalledPairs = new string[0];
            CommonLib none = Engines();
            Assert.Equal(0, none.EnginePairCount);
            Assert.Equal("", none.CurrentEnginePair);
            Assert.Equal(0, none.EngineStyleCount);
        }

        [Fact]
        public void StylesTakeTheFirstWhenNoneWasSaved()
        {
            CommonLib lib = Engines();
            // No style was saved, so the first installed style, Normal, is current; index 1 is
            // Formal.
            Assert.Equal(2, lib.EngineStyleCount);
            Assert.Equal("Formal", lib.GetEngineStyleName(1));
            Assert.Equal("Normal", lib.CurrentEngineStyle);
            lib.SetEngineStyleIndex(1);
            Assert.Equal("Formal", lib.CurrentEngineStyle);
            Assert.Equal(1, lib.SelectedEngineStyle);
        }

        [Fact]
        public void SyncTranslateUsesTheCurrentPairAndStyle()
        {
            CommonLib lib = Engines();
            lib.SetEngineStyleIndex(1);
            Assert.Equal("[English to Japanese/Formal/0] hello", lib.SyncTranslate("hello"));
            Assert.Equal("[English to Japanese/Formal/1] hello", lib.SyncTranslate("hello", 1));
            Assert.Equal("[English to Japanese/Formal/0] hello", lib.SyncTranslate("hello", 0));
        }

        [Fact]
        public void SyncTranslateWithAPairNotInstalledGivesNothing()
        {
            CommonLib lib = Engines();
            lib.CurrentEnginePair = "Korean to English";
            Assert.Equal("", lib.SyncTranslate("hello"));
            Assert.Equal("", lib.SyncTranslate("hello", 1));
            Assert.False(lib.EngineAvailable);
        }

        [Fact]
        public void CancelDialogReportsCancel()
        {
            CommonLib lib = Engines();
            lib.SyncTranslate("hello");
            Assert.False(lib.IsTranslationOK());
            Assert.Contains("ShowCancelDialog: English to Japanese", Output(() => Assert.True(lib.ShowCancelDialog())));
            Assert.False(lib.IsCancel());

            new VBAHelper().bCancel = 0;
            Assert.True(lib.IsCancel());
            Assert.True(lib.IsTranslationOK());
            Assert.Contains("HideCancelDialog", Output(() => Assert.True(lib.HideCancelDialog())));

            // With a pair that is not installed, the dialog is not shown and the call reports
            // false.
            lib.CurrentEnginePair = "Korean to English";
            Assert.False(lib.ShowCancelDialog());
        }

        [Fact]
        public void ConfigIsKept()
        {
            // The value is removed first so that a value left from an earlier run cannot make the
            // test pass. GetConfig must overwrite the "left" passed in.
            Registry.CurrentUser.CreateSubKey("Software\\DalleTia_Corp\\KoryaV20\\Chrome\\Config").DeleteValue("TestsIcon", false);
            CommonLib lib = new CommonLib();
            lib.SetConfig("TestsIcon", "right");
            string value = "left";
            lib.GetConfig("TestsIcon", ref value);
            Assert.Equal("right", value);
        }

        [Fact]
        public void ProductKeysAreRead()
        {
            Registry.LocalMachine.CreateSubKey(ProductKey + "\\ProductInfo").SetValue("ProductName", "Korya V20");
            CommonLib lib = new CommonLib();

            string name = "";
            lib.GetProductName("ProductName", ref name);
            Assert.Equal("Korya V20", name);

            // GetSubKeyNames is expected to return 1 and list the product key name. The name is
            // compared without regard to case, because registry key names are case-insensitive.
            string[] products = null;
            Assert.Equal(1, lib.GetSubKeyNames(ref products));
            Assert.Contains(products, p => string.Equals(p, "KoryaV20", StringComparison.OrdinalIgnoreCase));

            string info = "";
            Assert.Equal(1, lib.InstalledInfo("KoryaV20", "ProductName", ref info));
            Assert.Equal("Korya V20", info);
            // For a product that is not installed, InstalledInfo returns 0 and leaves the ref
            // argument as it was.
            info = "unchanged";
            Assert.Equal(0, lib.InstalledInfo("TestsNotInstalled", "ProductName", ref info));
            Assert.Equal("unchanged", info);
        }

        [Fact]
        public void HelpNeedsTheInstallFolder()
        {
            CommonLib lib = new CommonLib();
            Registry.LocalMachine.CreateSubKey(ProductKey).SetValue("InstallFolder", "C:\\Korya");
            // Help launches only while the product key holds an InstallFolder value. Deleting the
            // whole product key makes the launch fail; each test writes what it needs first, so
            // the order of tests does not matter.
            Assert.True(lib.LaunchHtmlHelp("\\Korya.chm", "index.htm"));

            Registry.LocalMachine.DeleteSubKeyTree(ProductKey);
            Assert.False(lib.LaunchHtmlHelp("\\Korya.chm", "index.htm"));
        }

        [Fact]
        public void ChromeNativeMessageHostIsRegistered()
        {
            string hostKey = "Software\\Google\\Chrome\\NativeMessagingHosts\\jp.co.dalletia.trans.korya";
            // The host key is deleted first. The library must then write the manifest path as the
            // key's default value, which is read back under the empty name.
            Registry.CurrentUser.DeleteSubKeyTree(hostKey, false);
            new CommonLib().SetChromeNativeMessage("C:\\Korya\\korya.json");
            RegistryKey key = Registry.CurrentUser.OpenSubKey(hostKey);
            Assert.Equal("C:\\Korya\\korya.json", key.GetValue(""));
        }

        [Fact]
        public void AppletsGetTheirProgIdTextPairAndStyle()
        {
            CommonLib lib = Engines();
            lib.SetEngineStyleIndex(1);
            // Each applet call passes the text, pair and chosen style. Of these calls, only
            // LaunchTranslationViewer2 passes its second argument through as the 0/1 flag, and
            // SendToTA opens the same ProgID as LaunchTranslationAssistant.
            string tail = ", text, English to Japanese, Formal";
            Assert.Contains("K20TranslationAssistant.Application, 0" + tail, Output(() => Assert.True(lib.LaunchTranslationAssistant("text"))));
            Assert.Contains("K20TranslatorAssistantLight.Application, 0" + tail, Output(() => Assert.True(lib.LaunchTranslationViewer("text"))));
            Assert.Contains("K20TranslatorAssistantLight.Application, 1" + tail, Output(() => Assert.True(lib.LaunchTranslationViewer2("text", 1))));
            Assert.Contains("K20DictionaryBrowserLight.Application, 0" + tail, Output(() => Assert.True(lib.LaunchDictionaryViewer("text"))));
            Assert.Contains("K20SearchTranslator.Application, 0" + tail, Output(() => Assert.True(lib.LaunchSearchTranslation("text"))));
            Assert.Contains("K20TranslationAssistant.Application, 0" + tail, Output(() => Assert.True(lib.SendToTA("text"))));
            Assert.Contains("English to Japanese, Formal", Output(() => Assert.True(lib.LaunchStyleManager(""))));
            Assert.Contains("EditProductPreferences", Output(() => Assert.True(lib.LaunchFontPrefsEditor())));
            Assert.Contains("hello", Output(() => Assert.True(lib.LaunchAddinSpeech("hello"))));
        }

        [Fact]
        public void EmptyTextReachesNothing()
        {
            CommonLib lib = Engines();
            Assert.Equal("", Output(() => Assert.True(lib.SendToTA(""))));
            Assert.Equal("", Output(() => Assert.True(lib.LaunchAddinSpeech(""))));
        }

        [Fact]
        public void FontsAndLanguagesFollowThePair()
        {
            CommonLib lib = Engines();
            Assert.True(lib.EngineAvailable);
            lib.SetEnginePairIndex(1);
            // Pair 1 is Japanese to English and pair 0 is its reverse, so the two fonts must swap
            // sides. The test checks only that the fonts differ and swap, not their names.
            Assert.True(lib.GetSharedFontName(out string source, out string target));
            Assert.NotEqual(source, target);
            lib.SetEnginePairIndex(0);
            lib.GetSharedFontName(out string source2, out string target2);
            Assert.Equal(source, target2);
            Assert.Equal(target, source2);

            Assert.True(lib.IsDoubleBytesLanguage("ChineseT"));
            Assert.True(lib.IsDoubleBytesLanguage("Korean"));
            Assert.False(lib.IsDoubleBytesLanguage("English"));
        }
    }
}
