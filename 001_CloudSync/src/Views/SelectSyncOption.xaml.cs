/*
 * Dialog for choosing how one folder node syncs: it shows the node's path, preselects the node's
 * stored direction, and sends the user's choice back to the owner window when Update is clicked.
 * Read-only nodes are locked to server-to-local with the other options disabled. The owner must be
 * a SelectItem, and SelectedNode must be set before the window loads.
 */
using System;
using System.Windows;
using CloudSync.Helpers;

namespace CloudSync.Views
{
    /// <summary>
    /// Interaction logic for SelectSyncOption.xaml
    /// </summary>
    public partial class SelectSyncOption
    {
        public SelectSyncOption()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be assigned before the window loads, because Window_Loaded reads it with no null
        /// check; Update passes it back to the owner unchanged.
        /// </summary>
        public TreeViewModel SelectedNode { get; set; }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            txtPath.Text = SelectedNode.FolderPath;
            // A flag of "R" marks a read-only node, so only server-to-local is allowed and Update
            // is disabled.
            if (SelectedNode.PermissionFlag == "R")
            {
                rdServerToLocal.IsChecked = true;
                rdTwoWay.IsEnabled = rdLocalToServer.IsEnabled = btnUpdate.IsEnabled = false;
                txtPath.Text += Environment.NewLine + Application.Current.FindResource("SSOLblReadOnly");
                pnlSyncOptions.ToolTip = Application.Current.FindResource("SSOPnlReadOnlyToolTip").ToString();
            }
            else
            {
                // Direction codes are 0 two-way, 1 local-to-server and 2 server-to-local; any
                // other value leaves every radio unchecked.
                switch (SelectedNode.SyncDirection)
                {
                    case 0:
                        rdTwoWay.IsChecked = true;
                        break;
                    case 1:
                        rdLocalToServer.IsChecked = true;
                        chkDisableDelete.IsChecked = (SelectedNode.DisableDelete == 1);
                        // The disable-delete checkbox only applies to local-to-server, so it is
                        // shown only for code 1.
                        ToggleDisableDelete(true);
                        break;
                    case 2:
                        rdServerToLocal.IsChecked = true;
                        break;
                }
            }
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            short syncDirection = -1;
            if (rdTwoWay.IsChecked == true)
            {
                syncDirection = 0;
            }
            else if (rdLocalToServer.IsChecked == true)
            {
                syncDirection = 1;
            }
            else if (rdServerToLocal.IsChecked == true)
            {
                syncDirection = 2;
            }
            // The value stays -1 when no radio is checked, so nothing is sent and the dialog
            // simply closes.
            if (syncDirection > -1)
            {
                short disableDelete = (chkDisableDelete.IsChecked == true) ? (short)1 : (short)0;
                ((SelectItem)Owner).SetSyncDirection(txtPath.Text, syncDirection, disableDelete, SelectedNode);
            }
            Close();
        }

        private void rdLocalToServer_Click(object sender, RoutedEventArgs e)
        {
            ToggleDisableDelete(true);
        }

        private void rdTwoWay_Click(object sender, RoutedEventArgs e)
        {
            ToggleDisableDelete(false);
        }

        private void rdServerToLocal_Click(object sender, RoutedEventArgs e)
        {
            ToggleDisableDelete(false);
        }

        private void ToggleDisableDelete(bool isVisible)
        {
            // Collapsed rather than Hidden, so the hidden checkbox takes no layout space.
            chkDisableDelete.Visibility = (isVisible) ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
