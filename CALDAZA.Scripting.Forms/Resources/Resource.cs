/*
 * Gives the editor's embedded resources, read through one ResourceManager that is made on first
 * use.
 */
using System.Drawing;
using System.Resources;

namespace CALDAZA.Scripting.Resources
{
    /// <summary>
    /// Resources of the editor, read from Resource.resx.
    /// </summary>
    internal static class Resource
    {
        private static ResourceManager s_resourceManager;

        private static ResourceManager ResourceManager
        {
            get
            {
                if (s_resourceManager == null)
                {
                    // The base name must match the embedded resource's namespace and file name,
                    // else lookups throw MissingManifestResourceException.
                    s_resourceManager = new ResourceManager("CALDAZA.Scripting.Resources.Resource", typeof(Resource).Assembly);
                }
                return s_resourceManager;
            }
        }

        /// <summary>
        /// Python icon
        /// </summary>
        internal static Icon python
        {
            // An unknown name gives null; a non-icon resource makes the cast throw.
            get { return (Icon)ResourceManager.GetObject("python"); }
        }
    }
}
