/*
 * Pairs one decoded frame's Bitmap with that frame's index in the pixel data and the FileType,
 * derived from the transfer syntax, that was used to decode it.
 */
using System.Drawing;

namespace normeto.libs {
    public class NORMETODicomImage {
        public FileType fileType;
        public Bitmap bitmap;
        public int index;

        public NORMETODicomImage(FileType fileType, int index, Bitmap bitmap) {
            this.fileType = fileType;
            this.index = index;
            this.bitmap = bitmap;
        }

        public enum FileType {
            Bitmap,
            Jpeg,
            JpegLS,
            Jpeg2000,
            JPIP
        }
    }
}
