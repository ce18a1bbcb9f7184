/*
 * Exposes an icon embedded in the assembly.
 */
using System.Drawing;

namespace BrareVia.Properties
{
    internal class Resources
    {
        // blank placeholder icon, embedded from Properties\icon.ico
        internal static Icon icon
        {
            // Every access builds a new Icon from a fresh resource stream.
            get { return new Icon(typeof(Resources).Assembly.GetManifestResourceStream("BrareVia.Properties.icon.ico")); }
        }
    }
}
