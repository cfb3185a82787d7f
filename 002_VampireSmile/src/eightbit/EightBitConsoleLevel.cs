/*
 * Holds one console screen's text lines and options, copying both arrays so later edits to the
 * caller's arrays are not seen.
 */
namespace IxdaRo.eightbit
{
	class EightBitConsoleLevel
	{
		public string[] text;
		public string[] options;
		public int lines;

		public EightBitConsoleLevel(string[] text, string[] options)
		{
			this.text = new string[text.Length];
			for (int a = 0; a < this.text.Length; a++)
			{
				this.text[a] = text[a];
			}

			this.options = new string[options.Length];
			for (int a = 0; a < this.options.Length; a++)
			{
				this.options[a] = options[a];
			}

			// For example, 7 text entries and 3 options give 4 lines.
			this.lines = this.text.Length - this.options.Length;
		}
	}
}
