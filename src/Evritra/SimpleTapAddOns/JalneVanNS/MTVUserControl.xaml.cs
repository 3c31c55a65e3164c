using System.Linq;
using Evritra.SimpleTapAddOns.JalneVanNS.Model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Resources;

namespace Evritra.SimpleTapAddOns.JalneVanNS
{
    /// <summary>
    /// MTV User Control Class.
    /// </summary>
    public partial class MTVUserControl : UserControl
    {
        //Variables of type const are used to send string as parameter to retrieveCultureInfo method which retrieve string from configured language file as per system culture.
        const string StrMTVUserControltextBlock1 = "MTVUserControltextBlock1";
        /// <summary>
        /// Keys must match entries in the language resource file, one per text block.
        /// </summary>
        const string StrMTVUserControltextBlock2 = "MTVUserControltextBlock2";
        const string StrMTVUserControltextBlock3 = "MTVUserControltextBlock3";
        const string StrMTVUserControltextBlock4 = "MTVUserControltextBlock4";

        /// <summary>
        /// Instantiate a new MTV usercontrol.
        /// </summary>
        public MTVUserControl()
        {
            // Creates the tile and its four text blocks filled in on load.
            InitializeComponent();
        }

        /// <summary>
        /// Loading all the content to form.
        /// </summary>
        /// <param name="sender">MTV user control object.</param>
        /// <param name="e">Event.</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // A new CultureInformation on each load makes the texts follow the current culture.
            JalneVanNS.Model.CultureInformation cul = new JalneVanNS.Model.CultureInformation();
            // Setting texts in Loaded refreshes them every time the tile is shown again.
            textBlock1.Text = cul.RetrieveCultureInfo(StrMTVUserControltextBlock1);
            textBlock2.Text = cul.RetrieveCultureInfo(StrMTVUserControltextBlock2);
            textBlock3.Text = cul.RetrieveCultureInfo(StrMTVUserControltextBlock3);
            textBlock4.Text = cul.RetrieveCultureInfo(StrMTVUserControltextBlock4);
        }
        
    }
}
