// Stand-in for TranslatorAssistantLib of the KoryaV20 translation product, not the product:
// CommonLib only declares a field of this type.
namespace TranslatorAssistantLib
{
    public class TranslationAssistantApplication
    {
    }
}
