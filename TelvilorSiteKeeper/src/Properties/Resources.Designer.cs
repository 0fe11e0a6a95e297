namespace Telvilor.SiteKeeper.Properties {
    using System.Drawing;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up the program's images.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Telvilor.SiteKeeper.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        private static Bitmap GetBitmap(string name) {
            return (Bitmap)ResourceManager.GetObject(name);
        }
        
        internal static Bitmap Any { get { return GetBitmap("Any"); } }
        
        internal static Bitmap error { get { return GetBitmap("error"); } }
        
        internal static Bitmap High { get { return GetBitmap("High"); } }
        
        internal static Bitmap ico_idle { get { return GetBitmap("ico_idle"); } }
        
        internal static Bitmap ico_on { get { return GetBitmap("ico_on"); } }
        
        internal static Bitmap normal { get { return GetBitmap("normal"); } }
        
        internal static Bitmap Notice { get { return GetBitmap("Notice"); } }
        
        internal static Bitmap warning { get { return GetBitmap("warning"); } }
    }
}
