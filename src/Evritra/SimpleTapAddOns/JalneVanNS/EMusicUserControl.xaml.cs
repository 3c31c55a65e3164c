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
    /// Create a instance of user control for eMusic and its events.
    /// </summary>
    public partial class EMusicUserControl : UserControl
    {        
        //Variables of type const are used to send string as parameter to retrieveCultureInfo method which retrieve string from configured language file as per system culture.  
        const string StrEMusicUserControlTextBlock1 = "EMusicUserControlTextBlock1";
        /// <summary>
        /// Each key must match an entry in the language resource file, otherwise the text block
        /// gets no localized text.
        /// </summary>
        const string StrEMusicUserControlTextBlock2 = "EMusicUserControlTextBlock2";
        const string StrEMusicUserControlTextBlock3 = "EMusicUserControlTextBlock3";

        /// <summary>
        /// Create a instance of user control for eMusic.
        /// </summary>
        public EMusicUserControl()
        {
            // Creates the tile, its storyboards and the three text blocks filled in on load.
            InitializeComponent();
        }

        /// <summary>
        /// Text is set from configured file in language source file according to the system culture.
        /// All instance of text block Test property is initialized.
        /// </summary>
        /// <param name="sender">EMusic user control object</param>
        /// <param name="e">Loaded event</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // A new CultureInformation is created on every load, so the texts follow the culture
            // in effect at that time.
            JalneVanNS.Model.CultureInformation cul = new JalneVanNS.Model.CultureInformation();
            // Texts are set in Loaded rather than in the constructor, so they are refreshed each
            // time the tile is shown again.
            textBlock1.Text = cul.RetrieveCultureInfo(StrEMusicUserControlTextBlock1);
            textBlock2.Text = cul.RetrieveCultureInfo(StrEMusicUserControlTextBlock2);
            textBlock3.Text = cul.RetrieveCultureInfo(StrEMusicUserControlTextBlock3);
        }
    }
}
