/*
 * Code-behind for a WPF control that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Evritra.SimpleTapAddOns.JalneVanNS
{
    public partial class BillBoardUserControl : UserControl
    {
        public BillBoardUserControl()
        {
            InitializeComponent();
        }
    }
}
