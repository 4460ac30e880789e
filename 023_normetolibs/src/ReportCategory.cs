/*
 * Groups reports into display categories: ReportCategories creates one category per CategoryType
 * value and files each report from Report.GetReports under every category whose bit its
 * categoryType carries, so one report can appear in several categories. Each category shows or
 * hides itself according to its reports.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace normeto.libs
{
    public class ReportCategory : INotifyPropertyChanged
    {
        #region Members
        public CategoryType Category;
        public List<Report> Reports { get; set; }
        #endregion
        #region Properties
        public string Name
        {
            get
            {
                return MeldeVo.GetEnumDescription(Category);
            }
        }

        public Visibility Visibility
        {
            get
            {
                // A category with no reports, or with only non-visible ones, collapses.
                if (Reports.Any(r => r.Visibility == Visibility.Visible))
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }
        #endregion
        #region Constructors
        public ReportCategory(CategoryType categoryType)
        {
            Category = categoryType;
            Reports = new List<Report>();
        }
        #endregion
        #region Methods
        public static List<ReportCategory> ReportCategories()
        {
            List<ReportCategory> ret = new List<ReportCategory>();
            // Enum.GetValues returns the members in ascending value order, so categories run from
            // Demographics to Logs.
            foreach (var t in Enum.GetValues(typeof(ReportCategory.CategoryType)).Cast<ReportCategory.CategoryType>())
                ret.Add(new ReportCategory(t));
            var reports = Report.GetReports();
            foreach (var rc in ret)
            {
                foreach (var r in reports)
                    if (r.categoryType.HasFlag(rc.Category))
                        rc.Reports.Add(r);
            }
            return ret;
        }
        #endregion
        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        /// <summary>
        /// Each value is a distinct bit so that combinations stay unambiguous.
        /// </summary>
        [Flags]
        public enum CategoryType
        {
            [Description("Demographics")]
            Demographics = 1,
            [Description("Schedule")]
            Schedule = 2,
            [Description("Financials")]
            Financial = 4,
            [Description("Products")]
            Product = 8,
            [Description("Medical Records")]
            MedicalRecords = 16,
            [Description("Meaningful Use")]
            MeaningFulUse = 32,
            [Description("Integrations")]
            Integrations = 64,
            [Description("Logs")]
            Logs = 128,
        }
    }
}
