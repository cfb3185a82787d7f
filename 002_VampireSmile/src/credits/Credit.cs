/*
 * Stores one line of the credit roll: its text as a StringBuilder, its kind (heading, subheading
 * or plain text) and a line number, all set by the constructor.
 */
using System.Text;

namespace IxdaRo.credits
{
    /// <summary>
    /// One line of the credit roll.
    /// </summary>
    public class Credit
    {
        public enum CreditType
        {
            Heading,
            SubHeading,
            Text
        }

        public StringBuilder text;
        public CreditType type;
        public int line;

        public Credit(StringBuilder text, CreditType type, int line)
        {
            this.text = text;
            this.type = type;
            this.line = line;
        }
    }
}
