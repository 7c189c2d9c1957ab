/*
 * Keeps two indexes of Lua symbols for open documents: a list per document sorted by definition
 * start line, and a pool across documents that groups symbols by name. RegisterDocument subscribes
 * to a document's parsing-completed event. Each time that event fires, the document's old symbols
 * leave the name pool, and its fresh symbols are read, sorted and added to both indexes.
 * GetSymbolAtLine searches the sorted list, and UnregisterDocument detaches the handler and drops
 * the document from both indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LuaEdit.Interfaces;

namespace LuaEdit.Symbols
{
    public class LuaEditSymbolsManagerException : Exception
    {
        public LuaEditSymbolsManagerException(string message) : base(message) { }
        public LuaEditSymbolsManagerException(string message, Exception innerException) :
            base(message, innerException) { }
    }

    public class LuaEditSymbolsManager
    {
        private static readonly LuaEditSymbolsManager _luaEditSymbolsManager = new LuaEditSymbolsManager();

        private Dictionary<ILuaEditDocumentEditable, List<ILuaEditSymbol>> _symbolsByDocuments =
            new Dictionary<ILuaEditDocumentEditable, List<ILuaEditSymbol>>();

        private Dictionary<string, List<ILuaEditSymbol>> _allSymbolsByName =
            new Dictionary<string, List<ILuaEditSymbol>>();

        /// <summary>
        /// Private, so the static Instance is the only object holding these indexes.
        /// </summary>
        private LuaEditSymbolsManager() { }

        public static LuaEditSymbolsManager Instance
        {
            get
            {
                return _luaEditSymbolsManager;
            }
        }

        /// <summary>
        /// Hands out the live dictionary rather than a copy, so edits by callers change what later
        /// lookups and reparses see.
        /// </summary>
        public Dictionary<string, List<ILuaEditSymbol>> AllSymbolsByName
        {
            get
            {
                return _allSymbolsByName;
            }
        }

        public Dictionary<ILuaEditDocumentEditable, List<ILuaEditSymbol>> SymbolsByDocuments
        {
            get
            {
                return _symbolsByDocuments;
            }
        }

        /// <summary>
        /// Rebuilds one document's entries after it is parsed, whether or not it was registered
        /// first; the old entries must leave the name pool before the new list replaces them, or
        /// stale symbols would stay findable by name.
        /// </summary>
        void OnDocumentParsingCompleted(object sender, EventArgs e)
        {
            ILuaEditDocumentEditable editableDoc = (sender as ILuaEditDocumentEditable);

            if (_symbolsByDocuments.ContainsKey(editableDoc))
            {
                // Remove symbols defined in this document from the symbols name pool
                // before re-registering the new ones
                foreach (ILuaEditSymbol symbol in _symbolsByDocuments[editableDoc])
                {
                    // Is this symbol present in the Name index at all ?
                    if (_allSymbolsByName.ContainsKey(symbol.SymbolName))
                    {
                        // Remove any entry that come from this document
                        for (int index = 0; index < _allSymbolsByName[symbol.SymbolName].Count; ++index)
                        {
                            // Only the first entry owned by this document is removed per old
                            // symbol. Two old symbols named "f" therefore take out two "f"
                            // entries, one on each pass of the outer loop.
                            if (_allSymbolsByName[symbol.SymbolName][index].OwnerDocument == editableDoc)
                            {
                                _allSymbolsByName[symbol.SymbolName].RemoveAt(index);
                                break;
                            }
                        }
                    }
                }
            }

            // Ordering by start line is the precondition GetSymbolAtLine's binary search relies
            // on.
            _symbolsByDocuments[editableDoc] = new List<ILuaEditSymbol>
                (
                    from x in editableDoc.GetDocumentSymbols().Values
                    orderby x.SymbolLineDefStart
                    select x
                );

            // Reindex every symbol of this document in all symbols by name
            foreach (ILuaEditSymbol symbol in _symbolsByDocuments[editableDoc])
            {
                if (!_allSymbolsByName.ContainsKey(symbol.SymbolName))
                {
                    _allSymbolsByName[symbol.SymbolName] = new List<ILuaEditSymbol>();
                }

                _allSymbolsByName[symbol.SymbolName].Add(symbol);
            }
        }

        public ILuaEditSymbol GetSymbolAtLine(ILuaEditDocumentEditable editableDoc, int line)
        {
            if (_symbolsByDocuments.ContainsKey(editableDoc))
            {
                // Binary search over the ordered collection of symbol
                // Speed: O(log(n))
                int low = 0;
                int high = _symbolsByDocuments[editableDoc].Count - 1;

                while (low <= high)
                {
                    int middle = ((low + high) / 2);

                    if (line >= _symbolsByDocuments[editableDoc][middle].SymbolLineDefStart &&
                        line <= _symbolsByDocuments[editableDoc][middle].SymbolLineDefEnd)
                    {
                        return _symbolsByDocuments[editableDoc][middle];
                    }
                    else if (line > _symbolsByDocuments[editableDoc][middle].SymbolLineDefStart)
                    {
                        // The line is past this symbol's start but outside its range, so only
                        // later-starting symbols can hold it.
                        low = middle + 1;
                    }
                    else
                    {
                        high = middle - 1;
                    }
                }
            }

            return null;
        }


        public void RegisterDocument(ILuaEditDocumentEditable editableDoc)
        {
            // A second registration does nothing, so the handler is never attached twice and
            // existing symbols are kept.
            if (!_symbolsByDocuments.ContainsKey(editableDoc))
            {
                editableDoc.DocumentParsingCompleted += new EventHandler(OnDocumentParsingCompleted);
                _symbolsByDocuments.Add(editableDoc, new List<ILuaEditSymbol>());
            }
        }

        public void UnregisterDocument(ILuaEditDocumentEditable editableDoc)
        {
            // Unregister a document when it is not used anymore by LuaEdit
            if (_symbolsByDocuments.ContainsKey(editableDoc))
            {
                // Removing a freshly built delegate works because delegates compare equal by
                // target and method.
                editableDoc.DocumentParsingCompleted -= new EventHandler(OnDocumentParsingCompleted);
                // Its symbols leave the name index too, so lookups by name no longer return them
                foreach (ILuaEditSymbol symbol in _symbolsByDocuments[editableDoc])
                    if (_allSymbolsByName.ContainsKey(symbol.SymbolName))
                        _allSymbolsByName[symbol.SymbolName].Remove(symbol);
                _symbolsByDocuments.Remove(editableDoc);
            }
        }
    }
}
