using normeto.libs.Import;
using System.Windows;
using System.Windows.Controls;

namespace FenlaDex
{
    /// <summary>
    /// Selects a template based on the type of data which is being imported in the Import Data passed to it.
    /// </summary>
    public class ImportDataTemplateSelector: DataTemplateSelector
    {
        /// <summary>
        /// Selects the template.
        /// </summary>
        /// <returns>The template.</returns>
        /// <param name="item">Item.</param>
        /// <param name="container">Container.</param>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement viewItem = container as FrameworkElement;

            DataTemplate template = null;

            var obj = item as ImportData;

            // The template is chosen only from the runtime type of NewData. Insurance and
            // insurance plan wrappers share one template, and any other type leaves the template
            // null.
            if(obj.NewData is PatientDataWrapper)
            {
                template = viewItem.FindResource("PatientTemplate") as DataTemplate;
            } else if (obj.NewData is InsuranceDataWrapper || obj.NewData is InsurancePlanDataWrapper)
            {
                template = viewItem.FindResource("InsuranceTemplate") as DataTemplate;
            } else if(obj.NewData is AppointmentDataWrapper)
            {
                template = viewItem.FindResource("AppointmentTemplate") as DataTemplate;
            }

            // A ContentPresenter also gets the template assigned directly, as well as having it
            // returned.
            if(viewItem is ContentPresenter)
            {
                ((ContentPresenter)viewItem).ContentTemplate = template;
            }
            return template;
        }
    }

}
