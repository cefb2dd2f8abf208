/*
 * Returns the product's version text for display, and finds which radio button in a group is
 * checked.
 */
using System.Reflection;
using System.Windows.Forms;

namespace ValtaVex
{
    static class GMod
    {
        public static string GetProductVersion()
        {
            var attr = typeof(GMod).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
            // The informational version can carry text beyond the four numbers of the assembly
            // Version, which is the fallback.
            return attr == null ? typeof(GMod).Assembly.GetName().Version.ToString() : attr.InformationalVersion;
        }

        /// <summary>The index of the checked button, or -1 when none is checked.</summary>
        public static int GetRadioButtonCheckedIndex(RadioButton[] buttons)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                if (buttons[i].Checked) return i;
            }
            return -1;
        }
    }
}
