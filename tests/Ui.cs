using System.Reflection;
using System.Windows.Forms;

namespace ValtaVex.Tests
{
    static class Ui
    {
        /// <summary>A designer field of the form, such as a button or the table list.</summary>
        public static T Find<T>(Form form, string name) where T : class
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }
    }
}
