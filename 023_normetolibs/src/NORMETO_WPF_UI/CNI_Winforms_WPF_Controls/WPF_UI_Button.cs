using System;
using System.Windows.Forms.Integration;
using NORMETO_WPF_UI.CustomBaseControls;

namespace CNI_Winforms_WPF_Controls
{
    /// <summary>
    /// A WinForms control showing a UI_WPF_Button. Text is the button's caption and a click on the
    /// button raises this control's Click.
    /// </summary>
    public class WPF_UI_Button : ElementHost
    {
        public WPF_UI_Button()
        {
            wpf_Button = new UI_WPF_Button();
            wpf_Button.Click += (s, e) => OnClick(EventArgs.Empty);
            Child = wpf_Button;
        }

        public UI_WPF_Button wpf_Button { get; }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                wpf_Button.Content = value;
            }
        }

        public UI_WPF_Button.GradientOptions GradientOptions
        {
            get { return wpf_Button.Gradient; }
            set { wpf_Button.Gradient = value; }
        }
    }
}
