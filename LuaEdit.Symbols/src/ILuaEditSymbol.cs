namespace LuaEdit.Interfaces
{
    /// <summary>
    /// A symbol defined in a document, from its start line to its end line.
    /// </summary>
    public interface ILuaEditSymbol
    {
        string SymbolName { get; }
        ILuaEditDocumentEditable OwnerDocument { get; }
        int SymbolLineDefStart { get; }
        int SymbolLineDefEnd { get; }
    }
}
