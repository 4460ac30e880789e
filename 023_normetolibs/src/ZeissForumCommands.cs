/*
 * Declares an empty class that has only a parameterless constructor and no state.
 */
namespace normeto.libs {
  public class ZeissForumCommands {
    public ZeissForumCommands() {
    }
  }
}
