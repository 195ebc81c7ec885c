/*
 * Product codes that LicenseKey packs into four bits and maps to key prefixes.
 */
namespace AlneNex.Licensing
{
    public enum Product : int
    {
        SlimKeys = 8,
        DutchTab = 7,
    }
}
