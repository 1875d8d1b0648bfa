/*
 * Holds the two line limits the rules read; the static constructor passes this type to a
 * configuration helper before first use.
 */
using Obvevan.Util.Setting;

namespace Obvevan.FxCop.Rules
{
    public static class AppSettings
    {
        public static readonly int FunctionLinesLimitation = 5;
        public static readonly int FileLinesLimitation = 20;

        static AppSettings()
        {
            ConfigHelper.AppSettings.InitClass(typeof(AppSettings));
        }
    }
}
