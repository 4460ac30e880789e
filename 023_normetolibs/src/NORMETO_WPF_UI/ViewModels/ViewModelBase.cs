namespace NORMETO_WPF_UI.ViewModels
{
    /// <summary>
    /// Base of the view models. IsChangeProcessingEnabled lets a view model write many values
    /// without reacting to each (its OnPropertyChanged override checks it); CalcDependentProperties
    /// recalculates the properties that follow from others.
    /// </summary>
    public class ViewModelBase : ObservableObject
    {
        public bool IsChangeProcessingEnabled { get; set; } = true;

        protected virtual void CalcDependentProperties()
        {
        }
    }
}
