/*
 * Declares an empty 2022 library class that extends the 2021 one.
 */
namespace normeto.libs.CQM {
    public class CommonMeasureLibrary_2022 : CommonMeasureLibrary_2021 {
    }
}
