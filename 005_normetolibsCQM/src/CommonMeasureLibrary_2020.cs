/*
 * Declares an empty 2020 library class that extends the 2019 one.
 */
namespace normeto.libs.CQM {
    public class CommonMeasureLibrary_2020 : CommonMeasureLibrary_2019 {
    }

}
