/*
 * Serialises an image to a byte array through the System.Drawing ImageConverter.
 */
namespace normeto.libs
{
  using System.Drawing;

  public class NORMETOImage
  {

    public static byte[] ImageToByte(Image img)
    {
      ImageConverter converter = new ImageConverter();

      return (byte[])converter.ConvertTo(img, typeof(byte[]));
    }
  }
}
