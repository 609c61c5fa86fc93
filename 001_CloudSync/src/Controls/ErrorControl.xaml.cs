/*
 * Code-behind for a WPF error display: a message goes into the text block inside a scroll viewer,
 * and the control hides itself whenever that message is empty.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CloudSync.Controls
{
    /// <summary>
    /// Interaction logic for ErrorControl.xaml
    /// </summary>
    public partial class ErrorControl : UserControl
    {
        public string Message { set {
                this.tbError.Text = value;
                // A null or empty message collapses the control, so it takes no layout space.
                this.Visibility = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
            } }

        public new Brush Foreground
        {
            set {
                // The colour is set on both the control and the text block, so the text block gets
                // it directly rather than through inheritance.
                base.Foreground = value;
                this.tbError.Foreground = value;
            }
        }

        public double ControlHeight { get { return this.scrollViewer.MaxHeight; } set { this.scrollViewer.MaxHeight = value; } }

        public ErrorControl()
        {
            InitializeComponent();
        }
    }
}
