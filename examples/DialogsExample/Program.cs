/*
 * Shows the external tools dialog modally and prints its result. It then prints every field of
 * each tool the dialog exposes, or a notice when it exposes none.
 */
using System;
using System.Windows.Forms;

using LuaEdit.Dialogs;

namespace DialogsExample
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            using (ExternalToolsDlg dialog = new ExternalToolsDlg())
            {
                // ShowDialog blocks until the dialog closes, so the tools are read only
                // afterwards.
                Console.WriteLine("Dialog result: {0}", dialog.ShowDialog());

                // The null test comes first so Length is never read from a missing collection.
                if (dialog.ExternalTools == null || dialog.ExternalTools.ExternalTools.Length == 0)
                {
                    Console.WriteLine("No saved tools.");
                    return;
                }

                foreach (ExternalTool tool in dialog.ExternalTools.ExternalTools)
                    Console.WriteLine("{0}: command \"{1}\", arguments \"{2}\", initial directory \"{3}\", use output window {4}, prompt for arguments {5}, treat output as Unicode {6}, close on exit {7}",
                        tool.Title, tool.Command, tool.Arguments, tool.InitialDir,
                        tool.UseOutputWindow, tool.PromptForArguments, tool.TreatOutputAsUnicode, tool.CloseOnExit);
            }
        }
    }
}
