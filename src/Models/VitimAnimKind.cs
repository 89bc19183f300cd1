/*
 * Plain C# enum holding only its zero value, VitimAnimKindDefault.
 */
namespace GalroVan.Models
{
    public enum VitimAnimKind
    {
        VitimAnimKindDefault = 0,
    }
}
