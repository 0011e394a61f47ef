using System.Windows.Forms;

namespace zalvaRel
{
    public static class Localization
    {
        /// <summary>
        /// "$Key" becomes the string Key of the resources in the current UI culture; any other
        /// text, or a key with no string, comes back unchanged.
        /// </summary>
        public static string Localize(this string text)
        {
            if (!text.StartsWith("$"))
                return text;
            return Properties.Resources.ResourceManager.GetString(text.Substring(1)) ?? text;
        }

        public static void LocalizeStrings(this Control control)
        {
            control.Text = control.Text.Localize();
        }
    }
}
