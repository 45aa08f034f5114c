/*
 * Maps numeric message codes to English texts and shows each one in a Windows Forms message box,
 * returning the button that was pressed. A code with no text is shown as "Message " plus the code.
 * ShowMessage(int) asks code 12 as a Yes/No/Cancel question. Every other call shows an OK box
 * whose caption names the code. Codes of 10000 and above get the error icon, and lower codes the
 * warning icon.
 */
using System.Collections;
using System.Windows.Forms;

namespace FifaLibrary11
{
    /// <summary>
    /// Shows the library's messages to the user, one message box per call, by message code.
    /// </summary>
    public class UserMessage
    {
        /// <summary>
        /// The keys are boxed ints, and looking up a missing key returns null.
        /// </summary>
        private Hashtable m_Texts = new Hashtable();

        public UserMessage()
        {
            m_Texts[12] = "The selected file will replace the current one. Do you want to proceed?";
            // The texts that end in "id:" expect a value after them. For example,
            // ShowMessage(1012, 7) shows "This team is assigned to more than one league. Team id:
            // 7".
            m_Texts[1012] = "This team is assigned to more than one league. Team id:";
            m_Texts[1016] = "Cannot find or read the picture file";
            m_Texts[1028] = "Cannot export the file";
            m_Texts[5000] = "Cannot find a graphic package in the data\\gui folder.";
            m_Texts[5015] = "The picture does not have the required size.";
            m_Texts[5025] = "Cannot open the template fsh file.";
            m_Texts[5026] = "Cannot find the template big file.";
            m_Texts[5027] = "Cannot create the big file from the template.";
            m_Texts[5030] = "Cannot find the picture inside the graphic package.";
            m_Texts[5032] = "The selected file is not a valid fsh file.";
            m_Texts[5034] = "Cannot save the picture.";
            m_Texts[5035] = "Saving into zdata is switched off in the options.";
            m_Texts[5036] = "Saving the graphic packages is switched off in the options.";
            m_Texts[5037] = "Saving the database is switched off in the options.";
            m_Texts[5040] = "The tournament cannot be deleted: another tournament refers to it. Tournament id:";
            m_Texts[5049] = "Cannot open the template tga file.";
            m_Texts[5058] = "Cannot find the package that holds this graphic file.";
            m_Texts[5059] = "Cannot import the file into the graphic package.";
            m_Texts[10000] = "Cannot open the database file.";
            m_Texts[10002] = "Cannot find the fat file.";
            m_Texts[10003] = "Cannot read the fat file.";
            m_Texts[10006] = "Cannot read the picture file.";
            m_Texts[10007] = "Cannot import the pictures into zdata.";
            m_Texts[10010] = "No file name was given.";
            m_Texts[10011] = "The file to import does not exist.";
            m_Texts[10012] = "Cannot find the big file in the graphic packages.";
        }

        private string GetText(int code)
        {
            string text = (string)m_Texts[code];
            // An unknown code such as 42 still shows something: "Message 42".
            return text != null ? text : "Message " + code.ToString();
        }

        /// <summary>Code 12 asks to proceed (Yes/No/Cancel); every other code is an error or warning.</summary>
        public DialogResult ShowMessage(int code)
        {
            // Only this overload turns code 12 into a question; the other overloads show it as a
            // warning.
            if (code == 12)
                return MessageBox.Show(GetText(code), "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            return ShowMessage(code, string.Empty, true);
        }

        public DialogResult ShowMessage(int code, int value)
        {
            // The leading space keeps the number apart from the text.
            return ShowMessage(code, " " + value.ToString(), true);
        }

        /// <summary>Shows text with the message; when append is true the text follows it, otherwise it comes first.</summary>
        public DialogResult ShowMessage(int code, string text, bool append)
        {
            // With append false and text "a.tga: ", code 5034 reads "a.tga: Cannot save the
            // picture.".
            string message = append ? GetText(code) + text : text + GetText(code);
            // The 10000 limit decides the icon, so code 10003 shows an error and code 5034 a
            // warning.
            MessageBoxIcon icon = code >= 10000 ? MessageBoxIcon.Error : MessageBoxIcon.Warning;
            return MessageBox.Show(message, "Message " + code.ToString(), MessageBoxButtons.OK, icon);
        }
    }
}
