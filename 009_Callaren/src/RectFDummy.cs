namespace Callaren
{
    /// <summary>
    /// A cell rectangle kept by CNIPrinter while a wrapped list row is measured; its border is
    /// drawn once the row height is known.
    /// </summary>
    public class RectFDummy
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public RectFDummy(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
