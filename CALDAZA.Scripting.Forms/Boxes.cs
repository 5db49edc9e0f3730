using System;
using System.Windows.Forms;

namespace CALDAZA.Scripting.Forms
{
    /// <summary>
    /// Message boxes of the editor, all with the caption given to Initialize.
    /// </summary>
    public static class Boxes
    {
        private static string s_caption;

        /// <summary>
        /// Set the caption of the boxes
        /// </summary>
        /// <param name="caption">caption</param>
        public static void Initialize(string caption)
        {
            s_caption = caption;
        }

        public static void InformationBox(string text)
        {
            MessageBox.Show(text, s_caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ExceptionBox(Exception exception)
        {
            MessageBox.Show(exception.Message, s_caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Yes/No question, or Yes/No/Cancel with withCancel.
        /// </summary>
        public static DialogResult Question(string text, bool withCancel)
        {
            return MessageBox.Show(text, s_caption, withCancel ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static DialogResult AreYouSureBox(bool withCancel)
        {
            return Question("Are you sure ?", withCancel);
        }
    }
}
