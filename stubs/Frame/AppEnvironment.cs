// Part of the frame stand-in: the DTM runtime's environment for private functions and panels.
using System.Windows.Forms;
using IKS.DTM.PrivateFunctions;

namespace Frame
{
    public class AppEnvironment : IAppEnvironment
    {
        public AppEnvironment(ICommunication communication, string language)
        {
            Communication = communication;
            Language = language;
        }

        /// <summary>
        /// The device channel; the frame sets it to null while the channel is gone.
        /// </summary>
        public ICommunication Communication { get; set; }

        public string Language { get; set; }

        public string VersionInformationName
        {
            get { return CProjectConstants.Name; }
        }

        public DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }
    }
}
