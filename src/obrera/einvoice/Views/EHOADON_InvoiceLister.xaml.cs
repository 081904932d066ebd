/*
 * Shows one group of invoices as a collapsible panel inside the main body's ListOfExcels stack.
 * Only one panel, CurrentExportLister, is expanded to nearly the full stack height; the others
 * shrink to their title bar. Invoices move from this panel back to the main body's pool one at a
 * time by double-click, or all together when the panel is closed. The remaining count shown by the
 * main body is refreshed after each move.
 */
using obrera.einvoice.Models;
using obrera.einvoice.Themes;
using obrera.einvoice.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;


namespace obrera.einvoice.Views
{
    /// <summary>
    /// Interaction logic for EHOADON_InvoiceLister.xaml
    /// </summary>
    public partial class EHOADON_InvoiceLister : UserControl
    {
        /// <summary>
        /// Flags passed in by the creator and stored as given; nothing in this class reads them.
        /// </summary>
        public bool CTKTIsTrue;
        public bool GroupByVAT;
        public string _TextTitle;
        public InvoiceViewModels InvoiceModel { get; set; } = new InvoiceViewModels();
        public EHOADON_MainBody FormMain { get; set; }
        public ExportToExcel ExcelFile { get; set; }
        private string UserName { get; set; }
        private bool OutInvoice { get; set; }
        /// <summary>
        /// The getter appends the current invoice count, so 1234 invoices under "Sales" reads
        /// "Sales (1,234)" under a culture that groups with commas. The label does not refresh by
        /// itself and is reassigned after changes.
        /// </summary>
        public string TextTitle
        {
            get
            {
                return _TextTitle + " (" + string.Format("{0:n0}", InvoiceModel.Invoices.Count) + ")";
            }
            set
            {
                _TextTitle = value;
            }
        }

        public EHOADON_InvoiceLister(string userName, bool outinvoice, string code, string title, bool ctktistrue, bool groupbyvat)
        {
            InitializeComponent();
            UserName = userName;
            OutInvoice = outinvoice;
            // Tag holds the code passed in by the creator.
            Tag = code;
            TextTitle = title;
            CTKTIsTrue = ctktistrue;
            GroupByVAT = groupbyvat;
            TextboxTitle.Content = TextTitle;
            ListInvoices.DataContext = InvoiceModel;
            ListInvoices.Items.SortDescriptions.Clear();
            // Rows are ordered by date, then by the nbmst field, then by the shdon field.
            ListInvoices.Items.SortDescriptions.Add(new SortDescription("ngayhd", ListSortDirection.Ascending));
            ListInvoices.Items.SortDescriptions.Add(new SortDescription("nbmst", ListSortDirection.Ascending));
            ListInvoices.Items.SortDescriptions.Add(new SortDescription("shdon", ListSortDirection.Ascending));
            // For outgoing invoices, the partner columns are rebound to the nmmst and nmten fields
            // instead of their XAML bindings.
            if (outinvoice)
            {
                Ma_DtGTGT.Binding = new Binding("nmmst");
                Ten_DtGTGT.Binding = new Binding("nmten");
            }
        }

        private void CloseForm_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The index is taken before removal; the panel just before this one becomes current,
            // or the next one when this is the first.
            int index = FormMain.ListOfExcels.Children.IndexOf(this);
            if (InvoiceModel.Invoices.Count > 0)
            {
                // Every invoice held here goes back to the main pool before the panel disappears.
                this.FormMain.InvoiceModel.AddRange(InvoiceModel.Invoices);
            }
            if (FormMain.ListOfExcels.Children.Count > 1 && this.FormMain.CurrentExportLister == this)
            {
                // Picks the neighbour as the new current panel and expands it. Closing index 2 of
                // 3 makes index 1 current; closing index 0 makes index 1 current.
                this.FormMain.CurrentExportLister = (EHOADON_InvoiceLister)this.FormMain.ListOfExcels.Children[index > 0 ? index - 1 : 1];
                this.FormMain.CurrentExportLister.Height = this.FormMain.ListOfExcels.ActualHeight - 14;
            }
            else if (FormMain.ListOfExcels.Children.Count == 1)
            {
                // This was the last panel, so no panel remains current.
                this.FormMain.CurrentExportLister = null;
            }
            this.FormMain.LabelRemain.Content = string.Format("{0:n0}", this.FormMain.InvoiceModel.Invoices.Count);
            // Removal comes last because the neighbour lookup above counts this panel as still
            // present.
            FormMain.ListOfExcels.Children.Remove(this);
        }

        private void CloseForm_MouseEnter(object sender, MouseEventArgs e)
        {
            CloseForm.Background = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFromString("#DFF6FF");
        }

        private void CloseForm_MouseLeave(object sender, MouseEventArgs e)
        {
            CloseForm.Background = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFromString("#47B5FF");
        }

        public void AddInvoice(HoaDon invoice)
        {
            InvoiceModel.Invoices.Add(invoice);
        }

        public void RemoveInvoice(HoaDon invoice)
        {
            InvoiceModel.Invoices.Remove(invoice);
        }

        private void Title_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // With a single panel nothing changes. Clicking another panel's title collapses the
            // current one to its title height and expands the clicked one. Clicking the current
            // panel's title toggles it between collapsed and expanded.
            if (FormMain.ListOfExcels.Children.Count > 1)
            {
                if (this.FormMain.CurrentExportLister != this)
                {
                    this.FormMain.CurrentExportLister.Height = this.FormMain.CurrentExportLister.Title.Height;
                    this.FormMain.CurrentExportLister = this;
                    // The expanded height is the stack's actual height minus 14.
                    this.Height = this.FormMain.ListOfExcels.ActualHeight - 14;
                }
                else
                {
                    if (this.Height != this.Title.Height)
                    {
                        this.Height = this.FormMain.CurrentExportLister.Title.Height;
                    }
                    else
                    {
                        this.Height = this.FormMain.ListOfExcels.ActualHeight - 14;
                    }
                }
            }
        }

        private void ListInvoices_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (InvoiceModel.Selected != null)
            {
                // The selected invoice is moved back to the main pool, and the title and
                // remaining-count labels are refreshed.
                FormMain.InvoiceModel.Invoices.Add(InvoiceModel.Selected);
                InvoiceModel.Invoices.Remove(InvoiceModel.Selected);
                TextboxTitle.Content = TextTitle;
                this.FormMain.LabelRemain.Content = string.Format("{0:n0}", this.FormMain.InvoiceModel.Invoices.Count);
            }
        }

        private void DataGridRowHeader_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // While Control is held, row details are hidden and the main body's MoveBackButton is
            // shown. Releasing without Control restores both.
            if (this.FormMain.ControlKeyPressed)
            {
                this.ListInvoices.RowDetailsVisibilityMode = DataGridRowDetailsVisibilityMode.Collapsed;
                this.FormMain.MoveBackButton.Visibility = Visibility.Visible;
            }
        }

        private void DataGridRowHeader_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!this.FormMain.ControlKeyPressed)
            {
                this.ListInvoices.RowDetailsVisibilityMode = DataGridRowDetailsVisibilityMode.VisibleWhenSelected;
                this.FormMain.MoveBackButton.Visibility = Visibility.Hidden;
            }
        }
    }


}
