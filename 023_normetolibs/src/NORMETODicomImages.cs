/*
 * Wraps the list of decoded frames; the list is created empty so frames can be added right away.
 */
using System.Collections.Generic;

namespace normeto.libs {
    public class NORMETODicomImages {
        public List<NORMETODicomImage> normetoDicomImageList;

        public NORMETODicomImages() {
            normetoDicomImageList = new List<NORMETODicomImage>();
        }
    }
}
