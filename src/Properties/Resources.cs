/*
 * Gives named access to the program's bitmaps through one shared ResourceManager. Each property
 * passes its own name to Get, which looks the object up and casts it to Bitmap.
 */
namespace DB.Properties
{
    /// <summary>
    /// The program's images, read from Properties/Resources.resx.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// The base name must match the embedded resources name in this assembly, or lookups throw
        /// MissingManifestResourceException.
        /// </summary>
        private static readonly System.Resources.ResourceManager manager =
            new System.Resources.ResourceManager("DB.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// GetObject returns null for an unknown name, and the cast passes null through; an entry
        /// that is not a bitmap throws InvalidCastException.
        /// </summary>
        private static System.Drawing.Bitmap Get(string name)
        {
            return (System.Drawing.Bitmap)manager.GetObject(name);
        }

        /// <summary>
        /// Each property name must match its resource key exactly, because the manager is left
        /// case-sensitive.
        /// </summary>
        internal static System.Drawing.Bitmap check { get { return Get("check"); } }
        internal static System.Drawing.Bitmap cancel { get { return Get("cancel"); } }
        internal static System.Drawing.Bitmap edit { get { return Get("edit"); } }
        internal static System.Drawing.Bitmap insert { get { return Get("insert"); } }
        internal static System.Drawing.Bitmap remove { get { return Get("remove"); } }
        internal static System.Drawing.Bitmap erase { get { return Get("erase"); } }
        internal static System.Drawing.Bitmap fileopen { get { return Get("fileopen"); } }
        internal static System.Drawing.Bitmap fileopen1 { get { return Get("fileopen1"); } }
        internal static System.Drawing.Bitmap filesave { get { return Get("filesave"); } }
        internal static System.Drawing.Bitmap find { get { return Get("find"); } }
        internal static System.Drawing.Bitmap find2 { get { return Get("find2"); } }
        /// <summary>
        /// Used as the Print button image on PrintNoteLabelForm, which also shows cancel on its
        /// Close button.
        /// </summary>
        internal static System.Drawing.Bitmap print { get { return Get("print"); } }
        internal static System.Drawing.Bitmap export1 { get { return Get("export1"); } }
        internal static System.Drawing.Bitmap image { get { return Get("image"); } }
        internal static System.Drawing.Bitmap trash { get { return Get("trash"); } }
        internal static System.Drawing.Bitmap uparrow { get { return Get("uparrow"); } }
        internal static System.Drawing.Bitmap downarrow { get { return Get("downarrow"); } }
        internal static System.Drawing.Bitmap clearbtn21 { get { return Get("clearbtn21"); } }
        internal static System.Drawing.Bitmap icon_attachment { get { return Get("icon_attachment"); } }
        internal static System.Drawing.Bitmap searchbtn { get { return Get("searchbtn"); } }
        internal static System.Drawing.Bitmap sort { get { return Get("sort"); } }
        internal static System.Drawing.Bitmap wand { get { return Get("wand"); } }
        internal static System.Drawing.Bitmap Calculator1 { get { return Get("Calculator1"); } }
    }
}
