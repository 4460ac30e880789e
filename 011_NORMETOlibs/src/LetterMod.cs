/*
 * Pairs a name with an integer index.
 */
namespace normeto.libs {
    public class LetterMod
    {
        public int index;
        public string name;
        public LetterMod(string name, int index)
        {
            this.name = name;
            this.index = index;
        }
    }
}
