// Stand-in for DalleTia.Interfaces of the KoryaV20 translation product, not the product:
// CommonLib only declares a field of this type.
namespace DalleTia.Interfaces
{
    public class ModuleInfo
    {
    }
}
