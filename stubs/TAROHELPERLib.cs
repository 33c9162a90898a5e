// Stand-in for TAROHELPERLib of the KoryaV20 translation product, not the product:
// there is no speech device here, so speaking writes the text to standard output.
using System;

namespace TAROHELPERLib
{
    public class HelperCom
    {
        public void LVSpeechWithSelectLanguage(string text)
        {
            Console.WriteLine("LVSpeechWithSelectLanguage: " + text);
        }
    }
}
