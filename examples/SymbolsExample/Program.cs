/*
 * Plays the editor against the symbols manager. One in-memory document with three symbols is
 * registered and its parsing event is raised. Each command-line argument is then read as a line
 * number and answered with the symbol found at that line. Last, every known name is listed with
 * its documents.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LuaEdit.Interfaces;
using LuaEdit.Symbols;

namespace SymbolsExample
{
    /// <summary>
    /// Plays the editor's part: a document that holds its parsed symbols and raises the parsing event.
    /// </summary>
    class Document : ILuaEditDocumentEditable
    {
        public string Name;
        public Dictionary<string, ILuaEditSymbol> Symbols = new Dictionary<string, ILuaEditSymbol>();

        public event EventHandler DocumentParsingCompleted;

        public Dictionary<string, ILuaEditSymbol> GetDocumentSymbols() { return Symbols; }

        public void Add(string name, int start, int end)
        {
            // Symbols is keyed by name, so adding an existing name replaces that symbol.
            Symbols[name] = new Symbol { SymbolName = name, OwnerDocument = this, SymbolLineDefStart = start, SymbolLineDefEnd = end };
        }

        public void Parse() { DocumentParsingCompleted(this, EventArgs.Empty); }
    }

    class Symbol : ILuaEditSymbol
    {
        public string SymbolName { get; set; }
        public ILuaEditDocumentEditable OwnerDocument { get; set; }
        public int SymbolLineDefStart { get; set; }
        public int SymbolLineDefEnd { get; set; }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            Document document = new Document { Name = "main.lua" };
            document.Add("init", 1, 4);
            document.Add("update", 10, 18);
            // draw is added after update though it starts earlier, so the manager receives symbols
            // out of line order.
            document.Add("draw", 6, 8);

            // The document is registered before Parse raises its event, so the lookups below see
            // its symbols.
            LuaEditSymbolsManager.Instance.RegisterDocument(document);
            document.Parse();

            foreach (string arg in args)
            {
                ILuaEditSymbol symbol = LuaEditSymbolsManager.Instance.GetSymbolAtLine(document, int.Parse(arg));
                Console.WriteLine(symbol == null
                    ? string.Format("line {0}: no symbol", arg)
                    : string.Format("line {0}: {1} (lines {2}-{3})", arg, symbol.SymbolName, symbol.SymbolLineDefStart, symbol.SymbolLineDefEnd));
            }

            Console.WriteLine("Symbols by name:");
            // The cast holds here because this program registers only this one kind of document.
            foreach (KeyValuePair<string, List<ILuaEditSymbol>> entry in LuaEditSymbolsManager.Instance.AllSymbolsByName)
                Console.WriteLine("  {0}: {1}", entry.Key, string.Join(", ", entry.Value.Select(x => ((Document)x.OwnerDocument).Name)));
        }
    }
}
