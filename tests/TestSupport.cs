using System.Collections.Generic;
using System.Windows.Forms;
using IKS.DTM.PrivateFunctions;
using Xunit;

// Windows Forms tests share one display and must not run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The runtime's environment as a test hands it in: it answers each message with Answer
    /// instead of a person and keeps the texts it was shown.
    /// </summary>
    public class TestEnvironment : IAppEnvironment
    {
        public DialogResult Answer = DialogResult.OK;
        public readonly List<string> Messages = new List<string>();

        public DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            Messages.Add(text);
            return Answer;
        }

        public string VersionInformationName { get { return CProjectConstants.Name; } }
        public ICommunication Communication { get; set; }
        public string Language { get; set; }
    }
}
