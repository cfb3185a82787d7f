/*
 * Holds a single public name string, set through the constructor.
 */
namespace IxdaRo.chars.charMeta
{
    class CharMetaCommand
    {
        public string name;

        public CharMetaCommand(string name)
        {
            this.name = name;
        }
    }
}
