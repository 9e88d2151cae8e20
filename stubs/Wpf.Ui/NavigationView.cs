// Stand-in for WPF-UI's NavigationView and NavigationViewItem (the WPF-UI package is not served here),
// written from the launcher's calls: the menu items stacked on the left, the footer items below them,
// and on the right the page that Navigate creates.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Wpf.Ui.Controls
{
    public class NavigationView : DockPanel
    {
        private readonly Frame frame = new Frame { NavigationUIVisibility = NavigationUIVisibility.Hidden };

        public ObservableCollection<object> MenuItems { get; } = new ObservableCollection<object>();
        public ObservableCollection<object> FooterMenuItems { get; } = new ObservableCollection<object>();

        public NavigationView()
        {
            var footer = new ItemsControl { ItemsSource = FooterMenuItems };
            var side = new DockPanel { Width = 180 };
            DockPanel.SetDock(footer, Dock.Bottom);
            side.Children.Add(footer);
            side.Children.Add(new ItemsControl { ItemsSource = MenuItems });
            Children.Add(side);
            Children.Add(frame);
        }

        public bool Navigate(Type pageType, object dataContext)
        {
            var page = (FrameworkElement)Activator.CreateInstance(pageType);
            page.DataContext = dataContext;
            return frame.Navigate(page);
        }
    }

    public class NavigationViewItem : System.Windows.Controls.Button
    {
        private bool isActive;
        public bool IsActive
        {
            get { return isActive; }
            set
            {
                isActive = value;
                FontWeight = value ? FontWeights.Bold : FontWeights.Normal;
            }
        }
    }
}
