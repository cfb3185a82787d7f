namespace IxdaRo.chars.script
{
    /// <summary>
    /// One command of a key frame's script: what to do, and its parameter as a number and as text
    /// (ScriptCommandParser fills whichever the line gives). Net games send the three fields as they are.
    /// </summary>
    public class ScriptCommand
    {
        public ScriptCommandParser.Command command;
        public int iParam;
        public string sParam;

        public ScriptCommand(ScriptCommandParser.Command command, int iParam, string sParam)
        {
            this.command = command;
            this.iParam = iParam;
            this.sParam = sParam;
        }
    }
}
