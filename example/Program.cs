/*
 * Prints the installed engine pairs and then the styles, one per line, with "* " before the
 * selected entry and two spaces before the others, then writes one translated line per argument.
 * The status is loaded first and saved last, so any choice made in between is kept under the name
 * "Example".
 */
using System;
using CommonLibrary;

namespace Example
{
    // A caller's part: choose the engine pair and style saved last, translate the arguments, save.
    class Program
    {
        static void Main(string[] args)
        {
            CommonLib lib = new CommonLib();
            lib.LoadEngineStatus("Example");
            lib.InitializeEngines(false);
            lib.InitializeStyles();

            for (int i = 0; i < lib.EnginePairCount; i++)
                Console.WriteLine((i == lib.SelectedEnginePair ? "* " : "  ") + lib.GetEnginePairName(i));
            for (int i = 0; i < lib.EngineStyleCount; i++)
                Console.WriteLine((i == lib.SelectedEngineStyle ? "* " : "  ") + lib.GetEngineStyleName(i));

            foreach (string text in args)
                Console.WriteLine(lib.SyncTranslate(text));

            lib.SaveEngineStatus("Example");
        }
    }
}
