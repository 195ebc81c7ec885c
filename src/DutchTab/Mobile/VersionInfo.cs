/*
 * Version constants; DynamicVersion appends a fixed build suffix to StaticVersion, giving
 * "1.0.8401".
 */
namespace AlneNex.DutchTab.Mobile
{
    static class VersionInfo
    {
        #region Public Static Constants

        public const string StaticVersion = "1.0";
        public const string DynamicVersion = StaticVersion + ".8401";

        #endregion
    }
}
