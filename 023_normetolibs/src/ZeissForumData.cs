/*
 * Carries a single enabled flag, set through the second constructor or directly.
 */
namespace normeto.libs {
    public class ZeissForumData {
        public ZeissForumData() { }
        public ZeissForumData(bool enabled) { this.enabled = enabled; }
        public bool enabled;
    }
}
