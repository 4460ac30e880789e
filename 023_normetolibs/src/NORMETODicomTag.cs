/*
 * Holds one data element as its tag text, such as (0002,0010), its dictionary description and its
 * values.
 */
namespace normeto.libs {
   public class NORMETODicomTag {
        public string tag;
        public string description;
        public object[] valueArr;

        public NORMETODicomTag(string tag, string description, object[] valueArr) {
            this.tag = tag;
            this.description = description;
            this.valueArr = valueArr;
        }
    }
}
