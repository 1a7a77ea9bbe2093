/*
 * Presents application settings as static properties that read and write the backing FX, UI and
 * FBoost configuration objects. Save persists the current values, and IO returns a wrapper around
 * the FX.IO settings.
 */
namespace Flux.API
{
    public static class Settings
    {
        public static void Save() => FX.SaveSettings();

        public static EUnit DXFUnit
        {
            get => FX.IO.DXFUnit;
            set => FX.IO.DXFUnit = value;
        }

        public static ELanguage Language
        {
            get => FX.Env.Language;
            set
            {
                // The language is stored and the change event fired only when the new value
                // differs, so assigning the current language raises no notification.
                if (FX.Env.Language != value)
                {
                    FX.Env.Language = value;
                    FX.FireLanguageChanged();
                }
            }
        }

        public static EUnit Unit
        {
            get => UI.Unit;
            set => UI.Unit = value;
        }

        public static string UserName
        {
            get => FX.UserName;
            set => FX.UserName = value;
        }

        public static bool IGESviaHOOPS
        {
            get => FX.IO.IGESviaHOOPS;
            set => FX.IO.IGESviaHOOPS = value;
        }

        public static IOSettings IO => IOSettings.Wrap(FX.IO);

        public static void RefreshConfig() => FBoost.RefreshConfig();
    }
}
