/*
 * Tests the symbols manager singleton with in-memory documents. Each test registers new document
 * objects, and NameEntries filters the shared name index by owner. This lets state left by other
 * tests, even under the same names, never affect an assertion. Parsing is triggered by raising the
 * document's event, as the editor would.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LuaEdit.Interfaces;
using LuaEdit.Symbols;
using Xunit;

namespace LuaEdit.Tests
{
    public class LuaEditSymbolsManagerTests
    {
        class Document : ILuaEditDocumentEditable
        {
            /// <summary>
            /// Keyed by name, so With on an existing name replaces that symbol.
            /// </summary>
            public Dictionary<string, ILuaEditSymbol> Symbols = new Dictionary<string, ILuaEditSymbol>();
            public event EventHandler DocumentParsingCompleted;
            public Dictionary<string, ILuaEditSymbol> GetDocumentSymbols() { return Symbols; }

            public Document With(string name, int start, int end)
            {
                Symbols[name] = new Symbol { SymbolName = name, OwnerDocument = this, SymbolLineDefStart = start, SymbolLineDefEnd = end };
                return this;
            }

            public void Parse()
            {
                // The null check lets Parse run on a document nothing listens to.
                if (DocumentParsingCompleted != null)
                    DocumentParsingCompleted(this, EventArgs.Empty);
            }
        }

        class Symbol : ILuaEditSymbol
        {
            public string SymbolName { get; set; }
            public ILuaEditDocumentEditable OwnerDocument { get; set; }
            public int SymbolLineDefStart { get; set; }
            public int SymbolLineDefEnd { get; set; }
        }

        static LuaEditSymbolsManager Manager { get { return LuaEditSymbolsManager.Instance; } }

        /// <summary>
        /// Registers the document and then raises its parsing event, so the manager's indexes are
        /// filled when this returns.
        /// </summary>
        static Document Registered(Document document)
        {
            Manager.RegisterDocument(document);
            document.Parse();
            return document;
        }

        static ILuaEditSymbol[] NameEntries(string name, Document document)
        {
            List<ILuaEditSymbol> symbols;
            // A name the manager has never seen gives an empty array instead of a missing-key
            // error.
            return Manager.AllSymbolsByName.TryGetValue(name, out symbols)
                ? symbols.Where(x => x.OwnerDocument == document).ToArray()
                : new ILuaEditSymbol[0];
        }

        [Fact]
        public void ParsingIndexesSymbolsByDocumentSortedByStartLineAndByName()
        {
            // Symbols go in as zeta, alpha, mid; the document's list should come back ordered by
            // start line, with one name entry each.
            Document document = Registered(new Document().With("zeta", 20, 25).With("alpha", 1, 5).With("mid", 8, 12));

            Assert.Equal(new[] { "alpha", "mid", "zeta" }, Manager.SymbolsByDocuments[document].Select(x => x.SymbolName));
            Assert.All(new[] { "alpha", "mid", "zeta" }, name => Assert.Single(NameEntries(name, document)));
        }

        [Fact]
        public void GetSymbolAtLineFindsTheEnclosingSymbolOrNull()
        {
            Document document = Registered(new Document().With("c", 20, 25).With("a", 1, 5).With("b", 8, 12).With("d", 30, 31));

            Assert.Equal("a", Manager.GetSymbolAtLine(document, 1).SymbolName);
            Assert.Equal("b", Manager.GetSymbolAtLine(document, 12).SymbolName);
            Assert.Equal("d", Manager.GetSymbolAtLine(document, 31).SymbolName);
            Assert.Null(Manager.GetSymbolAtLine(document, 6));
            Assert.Null(Manager.GetSymbolAtLine(Registered(new Document()), 1));
            Assert.Null(Manager.GetSymbolAtLine(new Document().With("a", 1, 5), 1));
        }

        [Fact]
        public void ReparsingReplacesOnlyThisDocumentsSymbols()
        {
            Document other = Registered(new Document().With("shared", 1, 3));
            Document document = Registered(new Document().With("shared", 1, 3).With("gone", 5, 6));

            document.Symbols.Remove("gone");
            document.With("shared", 2, 9).Parse();

            Assert.Equal(new[] { "shared" }, Manager.SymbolsByDocuments[document].Select(x => x.SymbolName));
            Assert.Equal(9, Manager.GetSymbolAtLine(document, 9).SymbolLineDefEnd);
            Assert.Empty(NameEntries("gone", document));
            // One entry each means the old shared entry was replaced, not duplicated, and the
            // other document's entry was untouched.
            Assert.Single(NameEntries("shared", document));
            Assert.Single(NameEntries("shared", other));
        }

        [Fact]
        public void UnregisteringDropsTheDocumentsSymbolsAndIgnoresLaterParsing()
        {
            Document document = Registered(new Document().With("a", 1, 5));

            Manager.UnregisterDocument(document);
            // After unregistering, this parse should add nothing: late must not appear and the
            // document's key must be gone.
            document.With("late", 7, 8).Parse();

            Assert.False(Manager.SymbolsByDocuments.ContainsKey(document));
            Assert.Empty(NameEntries("a", document));
            Assert.Empty(NameEntries("late", document));
        }
    }
}
