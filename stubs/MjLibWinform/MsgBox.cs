// Stand-in for the maker's MjLibWinform library: MsgBox shows a real MessageBox.
using System.Windows.Forms;

namespace MjLibWinform
{
    public static class MsgBox
    {
        public static DialogResult ShowError(string text, string caption = "")
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowInformation(string text, string caption = "")
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowExclamation(string text, string caption = "")
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>Yes is the default button unless defaultYes is false.</summary>
        public static DialogResult ShowYesNo(string text, string caption, bool defaultYes = true)
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                defaultYes ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2);
        }
    }
}
