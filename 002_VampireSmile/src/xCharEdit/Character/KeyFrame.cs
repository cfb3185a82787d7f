using System;
using System.IO;

using IxdaRo.chars.script;

namespace xCharEdit.Character
{
    /// <summary>
    /// One step of an animation: which frame to show, for how long (in 30ths of a second),
    /// whether to move smoothly into the next key frame's frame, and the script commands run
    /// when the step ends. Read as part of a CharDef (the format is at the top of CharDef).
    /// </summary>
    public class KeyFrame
    {
        public int frameRef;
        public int duration;
        public bool lerp;
        ScriptCommand[] scriptCommand;

        public KeyFrame(BinaryReader reader)
        {
            frameRef = reader.ReadInt32();
            duration = reader.ReadInt32();
            lerp = reader.ReadBoolean();
            // An empty string leaves its slot null, and so does a line Parse does not know, so
            // anyone walking the array must skip nulls.
            scriptCommand = new ScriptCommand[reader.ReadInt32()];
            for (int i = 0; i < scriptCommand.Length; i++)
            {
                string line = reader.ReadString();
                if (line.Length > 0)
                {
                    scriptCommand[i] = ScriptCommandParser.Parse(line);
                }
            }
        }

        public ScriptCommand[] GetScriptCommandArray()
        {
            return scriptCommand;
        }

        /// <summary>
        /// The command in slot idx, or null where the slot is empty.
        /// </summary>
        public ScriptCommand GetScriptCommand(int idx)
        {
            // Unlike Animation.GetKeyFrame, an index outside the slots throws here instead of
            // giving null.
            return scriptCommand[idx];
        }
    }
}
