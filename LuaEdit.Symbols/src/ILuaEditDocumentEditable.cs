using System;
using System.Collections.Generic;

namespace LuaEdit.Interfaces
{
    /// <summary>
    /// A document open in the editor. The editor that calls this library implements it.
    /// </summary>
    public interface ILuaEditDocumentEditable
    {
        /// <summary>
        /// Raised with the document as sender once its symbols have been parsed.
        /// </summary>
        event EventHandler DocumentParsingCompleted;

        Dictionary<string, ILuaEditSymbol> GetDocumentSymbols();
    }
}
