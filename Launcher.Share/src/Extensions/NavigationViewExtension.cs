/*
 * Helpers over a WPF-UI NavigationView that gather the main and footer items into one list and
 * apply a state to each item.
 */
using System.Collections.Generic;
using Wpf.Ui.Controls;

namespace Launcher.Share.Extensions
{
    public static class NavigationViewExtension
    {
        /// <summary>
        /// Every item in both collections must be a NavigationViewItem, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public static IEnumerable<NavigationViewItem> GetMenuItems(this NavigationView navigationView)
        {
            List<NavigationViewItem> itens = new List<NavigationViewItem>();

            foreach (var item in navigationView.MenuItems)
            {
                itens.Add((NavigationViewItem)item);
            }

            foreach (var item in navigationView.FooterMenuItems)
            {
                itens.Add((NavigationViewItem)item);
            }

            return itens;
        }

        public static void CleanMenu(this NavigationView navigationView)
        {
            var itens = navigationView.GetMenuItems();

            foreach (var item in itens)
            {
                item.IsActive = false;
            }
        }

        /// <summary>
        /// Flips each item on its own: enabled items become disabled at 0.33 opacity and disabled
        /// ones become enabled at full opacity, so two calls restore the original state.
        /// </summary>
        public static void ToogleBlock(this NavigationView navigationView)
        {
            var itens = navigationView.GetMenuItems();

            foreach (var item in itens)
            {
                if (item.IsEnabled)
                {
                    item.IsEnabled = false;
                    item.Opacity = 0.33;
                }
                else
                {
                    item.IsEnabled = true;
                    item.Opacity = 1;
                }
            }
        }
    }
}
