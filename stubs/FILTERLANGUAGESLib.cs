// Stand-in for FILTERLANGUAGESLib of the KoryaV20 translation product, not the product:
// it lists the pairs installed in the stand-in engine (LVXHELPERLib.XlateHelper.InstalledPairs).
using System.Collections.Generic;
using LVXHELPERLib;

namespace FILTERLANGUAGESLib
{
    public class FilterLanguagePair
    {
        public object GetFilteringLanguagePairs()
        {
            return (string[])XlateHelper.InstalledPairs.Clone();
        }

        //ペアに現れる言語（最初に現れた順、重複なし）
        public object GetFilteringLanguages()
        {
            List<string> languages = new List<string>();
            foreach (string pair in XlateHelper.InstalledPairs)
            {
                foreach (string language in XlateHelper.PairLanguages(pair))
                {
                    if (!languages.Contains(language))
                        languages.Add(language);
                }
            }
            return languages.ToArray();
        }
    }
}
