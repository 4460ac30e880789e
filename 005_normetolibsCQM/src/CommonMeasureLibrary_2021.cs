/*
 * Declares an empty 2021 library class that extends the 2020 one.
 */
namespace normeto.libs.CQM {
    public class CommonMeasureLibrary_2021 : CommonMeasureLibrary_2020 {
    }
}
