namespace LuaEdit.Dialogs
{
    /// <summary>
    /// The root of ExternalTools.xml.
    /// </summary>
    public class ExternalToolsCollection
    {
        public ExternalTool[] ExternalTools { get; set; }
    }
}
