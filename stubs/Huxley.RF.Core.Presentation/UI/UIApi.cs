// Stand-in for the host's UI API (VALNEVIK.Huxley.UI.API.*): what the module hands to the host to open its
// windows, the names of shared report parameters and pieces of XAML property paths.
using System;

namespace VALNEVIK.Huxley.UI.API
{
    /// <summary>Names of report parameters shared with the host.</summary>
    public static class RFDataParameters
    {
        public const string ASOFDATE = "ASOFDATE";
        public const string PAYMENTTYPE = "PAYMENTTYPE";
    }
}

namespace VALNEVIK.Huxley.UI.API.Base
{
    /// <summary>Describes the entity a host window opens with.</summary>
    public class EntityInfo
    {
        public EntityInfo(Type entityType, object id, params object[] parameters)
        {
        }

        public EntityInfo(Type entityType, object id, EditMode editMode, params object[] parameters)
        {
        }
    }

    /// <summary>Answer of a host dialog that closes on a button.</summary>
    public class ButtonClickedArgs : EventArgs
    {
        public bool CloseForm { get; set; }
    }

    /// <summary>String pieces of XAML property paths.</summary>
    public static class sXaml
    {
        public const string Dot = ".";
    }

    /// <summary>A command that opens a host window.</summary>
    public interface IShowUICommand
    {
        void Execute();
    }
}
