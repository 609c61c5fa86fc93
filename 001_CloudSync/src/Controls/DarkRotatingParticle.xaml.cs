/*
 * Code-behind for a WPF user control that adds no logic of its own beyond loading the layout
 * defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace CloudSync.Controls
{
    /// <summary>
    /// Interaction logic for DarkRotatingParticle.xaml
    /// </summary>
    public partial class DarkRotatingParticle : UserControl
    {
        public DarkRotatingParticle()
        {
            InitializeComponent();
        }
    }
}
