// Stand-in for the DTM framework (not to be had here): the types of IKS.DTM.PrivateFunctions that
// the private functions and the tune panel use. The frame stand-in in stubs/Frame implements them
// as the DTM runtime would.
using System;
using System.Windows.Forms;

namespace IKS.DTM.PrivateFunctions
{
    [Flags]
    public enum TParameterFlags
    {
        pfIsIndexed = 1
    }

    [Flags]
    public enum TTreeItemFlags
    {
        tiEnabled = 1,
        tiParentEnabled = 2,
        tiParentVisible = 4
    }

    /// <summary>
    /// One device parameter handed to a private function.
    /// </summary>
    public interface IFunctionArgument
    {
        string ID { get; }
        string Value { get; set; }
        int IntValue { get; set; }
        double DoubleValue { get; set; }
        TParameterFlags ParameterFlags { get; }
        TTreeItemFlags TreeItemFlags { get; set; }
    }

    /// <summary>
    /// What the runtime offers a private function.
    /// </summary>
    public interface IAppEnvironment
    {
        DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton);
        string VersionInformationName { get; }
        /// <summary>
        /// The channel to the device; null while there is none.
        /// </summary>
        ICommunication Communication { get; }
        string Language { get; }
    }

    public delegate void UpdateDataEventHandler(object sender, EventArgs e);

    /// <summary>
    /// A panel that the runtime hosts.
    /// </summary>
    public interface IExternGUIControl
    {
        event UpdateDataEventHandler updateDataEvent;
        void UpdateDataFromExternalControl(IFunctionArgument[] args, IAppEnvironment env);
        void UpdateDataToExternalControl(IFunctionArgument[] args, IAppEnvironment env);
        void SetLanguage(string strLanguage);
        bool Close();
        Control ExternControl { get; }
    }

    public interface ICommunicationItemEventArgs
    {
        string Item { get; }
    }

    public interface IReadItemEventArgs : ICommunicationItemEventArgs
    {
        string Value { get; }
    }

    public delegate void ReadResultEventHandler(IReadItemEventArgs a_args);

    public delegate void CommunicationResultEventHandler(ICommunicationItemEventArgs a_args);

    /// <summary>
    /// Asynchronous access to the device's items. Answers come on invokeControl's thread.
    /// </summary>
    public interface ICommunication
    {
        Control invokeControl { get; set; }
        event ReadResultEventHandler ReadAsyncEvent;
        event CommunicationResultEventHandler WriteAsyncEvent;
        event CommunicationResultEventHandler ErrorAsyncEvent;
        void readAsync(string item);
        void writeAsyncGroup(string[] items, string[] values);
    }
}
