/*
 * Declares an empty base library class and an empty 2017 subclass of it.
 */
namespace normeto.libs.CQM {
    public class CommonMeasureLibrary_Base {

    }


    public class CommonMeasureLibrary_2017 : CommonMeasureLibrary_Base {
    }
}
