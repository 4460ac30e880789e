/*
 * Builds lists of named entries with bill codes, grouped by category, from three sources:
 * employees and bills read through NORMETOAdmin, and two jagged arrays of encoded strings.
 * aGetDefaultCategoryForCategory picks the source by category. For array-backed categories it asks
 * getDefaultIndexesForCategory which rows to read and passes them to getDefaults, which parses
 * each string into a Default. Exam categories read examDefaults and the other array-backed ones
 * read framePageDefaults, so the same index points at different rows depending on category. An
 * empty result is carried as a null list inside the returned DefaultCategory, not as an empty
 * list.
 */
using System;
using System.Collections.Generic;
using normeto.opti;
using normeto.opti.aims;
using normeto.opti.topconrdx;
using normeto.opti.utilities;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace normeto.libs
{
    /// <summary>
    /// Pairs a category with the entries built for it; the list is stored as given and may be null
    /// when nothing was found.
    /// </summary>
    public class DefaultCategory
    {
        public Default.DefaultCategories category;
        public List<Default> defaultList;
        public DefaultCategory(Default.DefaultCategories category, List<Default> defaultList)
        {
            this.category = category;
            this.defaultList = defaultList;
        }
    }

    /// <summary>
    /// Carries one Default by reference, so a change made through the wrapper is seen by every
    /// other holder of that same Default.
    /// </summary>
    public class DefaultRowWrapper
    {
        public Default def;
        public DefaultRowWrapper(Default def)
        {
            this.def = def;
        }
    }

    /// <summary>
    /// One selectable entry: a display name plus a code, where the code is a bill code, an employee
    /// id or a bill id depending on the category that produced it.
    /// </summary>
    public class Default
    {
        public enum DefaultCategories
        {
            Doctors,
            Opticians,
            SpecExams,
            SpecExamsWithPrevExam,
            ClExams,
            ClExamsWithPrevExam,
            MedicalEyeExams,
            Frames,
            Lenses,
            Coatings,
            Tints,
            Materials,
        }
        public String defaultName;
        public String billCode;
        /// <summary>
        /// Starts true for every new entry; nothing in this class clears it.
        /// </summary>
        public bool enabled;

        public Default(String defaultName, String billCode)
        {
            this.enabled = true;
            this.defaultName = defaultName;
            this.billCode = billCode;
        }

        /// <summary>
        /// Maps each category to its display text. Every enum member has a branch, so the fallback
        /// below is reached only for a value outside the enum, such as an integer cast to
        /// DefaultCategories.
        /// </summary>
        public static String getCategoryNameFromCategory(DefaultCategories category)
        {
            if (category.Equals(DefaultCategories.Doctors))
                return "Doctors";
            else if (category.Equals(DefaultCategories.Opticians))
                return "Opticians";
            else if (category.Equals(DefaultCategories.SpecExams))
                return "Spectacle Exams";
            else if (category.Equals(DefaultCategories.SpecExamsWithPrevExam))
                return "Spectacle Exams with Previous Exam";
            else if (category.Equals(DefaultCategories.ClExams))
                return "CL Exams";
            else if (category.Equals(DefaultCategories.ClExamsWithPrevExam))
                return "CL Exams with Previous Exam";
            else if (category.Equals(DefaultCategories.MedicalEyeExams))
                return "Medical Eye Exams";
            else if (category.Equals(DefaultCategories.Frames))
                return "Frames";
            else if (category.Equals(DefaultCategories.Coatings))
                return "Coatings";
            else if (category.Equals(DefaultCategories.Lenses))
                return "Lenses";
            else if (category.Equals(DefaultCategories.Materials))
                return "Materials";
            else if (category.Equals(DefaultCategories.Tints))
                return "Tints";
            return "Missing Name";
        }

        /// <summary>
        /// Gives the row indexes to read from the jagged defaults array for a category. Categories
        /// filled from NORMETOAdmin return null, and so does any value outside the enum. The
        /// frame-page rows (Frames 0, Lenses 1, Materials 3, Tints 4, Coatings 6 to 8) and the exam
        /// rows (0 to 3) use separate arrays, so index 0 for Frames and for SpecExams reads
        /// different data.
        /// </summary>
        public static int[] getDefaultIndexesForCategory(DefaultCategories category)
        {
            if (category.Equals(DefaultCategories.Doctors))
                return null;
            else if (category.Equals(DefaultCategories.Opticians))
                return null;
            else if (category.Equals(DefaultCategories.MedicalEyeExams))
                return null;
            else if (category.Equals(DefaultCategories.Frames))
                return new int[] { 0 };
            else if (category.Equals(DefaultCategories.Coatings))
                return new int[] { 6, 7, 8 };
            else if (category.Equals(DefaultCategories.Lenses))
                return new int[] { 1 };
            else if (category.Equals(DefaultCategories.Materials))
                return new int[] { 3 };
            else if (category.Equals(DefaultCategories.Tints))
                return new int[] { 4 };
            else if (category.Equals(DefaultCategories.SpecExams))
                return new int[] { 0 };
            else if (category.Equals(DefaultCategories.SpecExamsWithPrevExam))
                return new int[] { 1 };
            else if (category.Equals(DefaultCategories.ClExams))
                return new int[] { 2 };
            else if (category.Equals(DefaultCategories.ClExamsWithPrevExam))
                return new int[] { 3 };
            return null;
        }

        /// <summary>
        /// Flattens the chosen rows of defaultArr into one list, keeping row order and, within a
        /// row, string order. It returns null when either input fails the NotNullOrEmpty check or
        /// when no string yields both values.
        /// </summary>
        public static List<Default> getDefaults(String[][] defaultArr, int[] defaultIndexes)
        {
            if (NORMETOArray.NotNullOrEmpty<string[]>(defaultArr) && NORMETOArray.NotNullOrEmpty<int>(defaultIndexes))
            {
                List<Default> defaultList = new List<Default>();
                for (int i = 0; i < defaultIndexes.Length; i++)
                {
                    // Out-of-range indexes are skipped silently. For example, Coatings asks for
                    // rows 6, 7 and 8; if defaultArr has only 7 rows, row 6 is read and 7 and 8
                    // are dropped.
                    if (defaultIndexes[i] < 0)
                        continue;
                    if (defaultIndexes[i] >= defaultArr.Length)
                        continue;
                    String[] examDefaults = defaultArr[defaultIndexes[i]];
                    if (!NORMETOArray.NotNullOrEmpty<string>(examDefaults))
                        continue;
                    for (int j = 0; j < examDefaults.Length; j++)
                    {
                        // Each string is read for two values, "a" as the name and "b" as the bill
                        // code; an entry missing either one is left out rather than added
                        // half-filled.
                        String name = CNIcomponent.getStrFromXML(examDefaults[j], "a");
                        String billCode = CNIcomponent.getStrFromXML(examDefaults[j], "b");
                        if (!String.IsNullOrEmpty(name) && !String.IsNullOrEmpty(billCode))
                        {
                            defaultList.Add(new Default(name, billCode));
                        }
                    }
                }
                // An empty list becomes null, so callers see the same result for "nothing parsed"
                // as for bad input.
                if (!ValneVo.NotNullOrEmpty(defaultList))
                    return null;
                return defaultList;
            }
            return null;
        }

        /// <summary>
        /// Builds the DefaultCategory for one category. admin is used only for Doctors, Opticians
        /// and MedicalEyeExams, and each array is read only by its own category group. The result
        /// object is returned in every case, with a null list when nothing was found.
        /// </summary>
        public static DefaultCategory aGetDefaultCategoryForCategory(NORMETOAdmin admin, String[][] framePageDefaults, String[][] examDefaults, DefaultCategories category)
        {
            List<Default> defaultList = null;
            if (category.Equals(DefaultCategories.Doctors))
            {
                // Every employee with a non-empty getProName result becomes an entry whose code is
                // the employee id as text.
                Employee[] empArr = admin.getAllEmps(true, true);
                if (NORMETOArray.NotNullOrEmpty(empArr))
                {
                    foreach (Employee emp in empArr)
                    {
                        String proName = emp.getProName();
                        if (String.IsNullOrEmpty(proName))
                        {
                            continue;
                        }
                        // The list is created only when the first entry is added, so it stays null
                        // when no employee qualifies.
                        if (defaultList == null)
                            defaultList = new List<Default>();
                        defaultList.Add(new Default(proName, emp.empid.ToString()));
                    }
                }
            }
            else if (category.Equals(DefaultCategories.Opticians))
            {
                // Opticians come from getAllEmps with a single argument, then are narrowed to
                // those matching a probe Employee whose optician flag is true.
                Employee[] empArr = admin.getAllEmps(true);
                if (NORMETOArray.NotNullOrEmpty(empArr))
                {
                    List<Employee> empList = new List<Employee>(empArr);
                    // Sorts with the same comparer the search below uses, so matching entries are
                    // compared in that comparer's order.
                    ValneVo.Sort<Employee>(ref empList, Employee.CompareIsOptician());
                    Employee srchEmp = new Employee();
                    srchEmp.optician = true;
                    List<Employee> opticianList = ValneVo.SearchList_GetAllMatching(srchEmp, empList, Employee.CompareIsOptician());
                    if (ValneVo.NotNullOrEmpty(opticianList))
                    {
                        foreach (Employee emp in opticianList)
                        {
                            String proName = emp.getProName();
                            if (String.IsNullOrEmpty(proName))
                            {
                                continue;
                            }
                            if (defaultList == null)
                                defaultList = new List<Default>();
                            defaultList.Add(new Default(proName, emp.empid.ToString()));
                        }
                    }
                }
            }
            else if (category.Equals(DefaultCategories.MedicalEyeExams))
            {
                List<Billing> billList = admin.getBillsList(1);
                if (ValneVo.NotNullOrEmpty(billList))
                {
                    // The counter advances only for bills that are kept. Bills with ids "", "X"
                    // and "Y" give "ExamType 1" for X and "ExamType 2" for Y, so names stay
                    // consecutive.
                    int i = 1;
                    foreach (Billing bill in billList)
                    {
                        if (String.IsNullOrEmpty(bill.billid))
                            continue;
                        if (defaultList == null)
                            defaultList = new List<Default>();
                        defaultList.Add(new Default("ExamType " + i, bill.billid));
                        i++;
                    }
                }
            }
            else if (category.Equals(DefaultCategories.SpecExams) || category.Equals(DefaultCategories.SpecExamsWithPrevExam)
                || category.Equals(DefaultCategories.ClExams) || category.Equals(DefaultCategories.ClExamsWithPrevExam))
            {
                // The four exam categories read examDefaults.
                int[] indexes = getDefaultIndexesForCategory(category);
                defaultList = getDefaults(examDefaults, indexes);
            }
            else
            {
                // All remaining categories, Frames, Lenses, Coatings, Tints and Materials, read
                // framePageDefaults.
                int[] indexes = getDefaultIndexesForCategory(category);
                defaultList = getDefaults(framePageDefaults, indexes);
            }
            return new DefaultCategory(category, defaultList);
        }
    }
}
