/*
 * Holds the process-wide default application language, initially Chs, which any code may reassign.
 */
namespace Welroren.MDA.Utils {
    public static class AppLangEnv {
        public static AppLang Default = AppLang.Chs;
    }
}
