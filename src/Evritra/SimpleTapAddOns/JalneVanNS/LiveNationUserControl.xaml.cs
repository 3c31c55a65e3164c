using Evritra.SimpleTapAddOns.JalneVanNS.Model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Resources;

namespace Evritra.SimpleTapAddOns.JalneVanNS
{
    /// <summary>
    /// It is used to create an instance of Live NaTion user control.
    /// </summary>
    public partial class LiveNationUserControl : UserControl
    {
        /// <summary>
        /// Create an instance of Live Nation User Control.
        /// </summary>
        public LiveNationUserControl()
        {
            // Builds the tile; its hover animation runs only from the triggers in the markup.
            InitializeComponent();
        }

        
    }
}
