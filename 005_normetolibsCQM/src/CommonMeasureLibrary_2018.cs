/*
 * Declares an empty 2018 library class that extends the 2017 one.
 */
namespace normeto.libs.CQM {
    public class CommonMeasureLibrary_2018 : CommonMeasureLibrary_2017 {
    }

}
