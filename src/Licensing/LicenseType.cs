/*
 * Lists the license kinds (trial, normal and site) with fixed integer values.
 */
namespace AlneNex.Licensing
{
    public enum LicenseType : int
    {
        Trial = 0,
        Normal = 1,
        Site = 2,
    }
}
