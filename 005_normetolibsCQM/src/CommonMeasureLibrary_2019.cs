/*
 * Declares an empty 2019 library class that extends the 2018 one.
 */
namespace normeto.libs.CQM {
    public class CommonMeasureLibrary_2019 : CommonMeasureLibrary_2018 {
    }
}
