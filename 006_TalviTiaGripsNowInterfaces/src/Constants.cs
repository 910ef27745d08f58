/*
 * Holds error message texts for splash screen setup failures. Being const, they are copied into
 * calling assemblies at compile time, so changing one needs those callers rebuilt.
 */
namespace TalviTia.GripsNow.Interfaces {
    using System;

    public class Constants {

        public const string ExMethodInvoke = "An error ocurred during methodinvoke of splash screen.";

        public const string ExNoISplashScreen = "Type does not implement ISplahForm";

        public const string ExNoSplashScreen = "No splash screen type provided.";

        public const string ExNoWinForm = "Splash Screen must inherit from System.Windows.Forms.Form";
    }
}
