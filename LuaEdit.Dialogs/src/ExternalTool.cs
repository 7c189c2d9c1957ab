/*
 * Holds one external tool's settings. The eight setters share a Modified flag that turns true
 * whenever a value actually changes, so a caller can tell whether anything was edited. Index has
 * no such tracking, and Modified is kept out of the XML. Clone gives a copy with the flag cleared,
 * and ToString lets list controls show the title.
 */
using System;
using System.Xml.Serialization;

namespace LuaEdit.Dialogs
{
    /// <summary>
    /// An entry of the external tools menu, edited by ExternalToolsDlg and saved in ExternalTools.xml.
    /// </summary>
    public class ExternalTool : ICloneable
    {
        /// <summary>
        /// A tool made by the parameterless constructor reads empty strings, not null, from its
        /// text properties.
        /// </summary>
        string _title = string.Empty;
        string _command = string.Empty;
        string _arguments = string.Empty;
        string _initialDir = string.Empty;
        bool _useOutputWindow;
        bool _promptForArguments;
        bool _treatOutputAsUnicode;
        bool _closeOnExit;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create tools while loading.
        /// </summary>
        public ExternalTool() { }

        public ExternalTool(string title)
        {
            // Assigning the field rather than Title leaves Modified false for a new tool.
            _title = title;
        }

        public string Title
        {
            get { return _title; }
            // The flag is OR-ed, so it never clears here: setting Title from "A" to "B" sets it
            // true, and setting it back to "A" leaves it true. Assigning the current value changes
            // nothing.
            set { Modified |= _title != value; _title = value; }
        }

        public string Command
        {
            get { return _command; }
            set { Modified |= _command != value; _command = value; }
        }

        public string Arguments
        {
            get { return _arguments; }
            set { Modified |= _arguments != value; _arguments = value; }
        }

        public string InitialDir
        {
            get { return _initialDir; }
            set { Modified |= _initialDir != value; _initialDir = value; }
        }

        public bool UseOutputWindow
        {
            get { return _useOutputWindow; }
            set { Modified |= _useOutputWindow != value; _useOutputWindow = value; }
        }

        public bool PromptForArguments
        {
            get { return _promptForArguments; }
            set { Modified |= _promptForArguments != value; _promptForArguments = value; }
        }

        public bool TreatOutputAsUnicode
        {
            get { return _treatOutputAsUnicode; }
            set { Modified |= _treatOutputAsUnicode != value; _treatOutputAsUnicode = value; }
        }

        public bool CloseOnExit
        {
            get { return _closeOnExit; }
            set { Modified |= _closeOnExit != value; _closeOnExit = value; }
        }

        /// <summary>
        /// The position in the list at save time; the load sorts by it.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// True once a property above is set to a different value; not saved.
        /// </summary>
        [XmlIgnore]
        public bool Modified { get; set; }

        public object Clone()
        {
            // MemberwiseClone copies every field, including Modified, so the next line is what
            // makes the clone start unmodified while the original keeps its flag.
            ExternalTool clone = MemberwiseClone() as ExternalTool;
            clone.Modified = false;
            return clone;
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
