/*
 * Wraps a UI_WPF_Button in an ElementHost so WinForms forms can use it. The caption, Click
 * handlers and gradient choice all pass straight through to the WPF button.
 */
using System;
using System.Windows;
using System.Windows.Forms.Integration;
using NORMETO_WPF_UI.CustomBaseControls;

namespace CNI_Winforms_WPF_Controls
{
    /// <summary>
    /// A WinForms control showing a UI_WPF_Button. Text is the button's caption; Click is the WPF
    /// button's Click.
    /// </summary>
    public class WPF_UI_Button : ElementHost
    {
        public WPF_UI_Button()
        {
            wpf_Button = new UI_WPF_Button();
            Child = wpf_Button;
        }

        public UI_WPF_Button wpf_Button { get; }

        public new event RoutedEventHandler Click
        {
            // Handlers go onto the WPF button itself, so they get RoutedEventArgs, and the host's
            // own WinForms Click is hidden.
            add { wpf_Button.Click += value; }
            remove { wpf_Button.Click -= value; }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                // Content mirrors Text so the WPF button shows the caption.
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
