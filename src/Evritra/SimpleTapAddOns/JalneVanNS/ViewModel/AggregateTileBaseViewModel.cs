using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using Evritra.SimpleTapAddOns.JalneVanNS.Command;
using Evritra.SimpleTapAddOns.JalneVanNS.Model;
using Evritra.TVT.Core.Logging;

namespace Evritra.SimpleTapAddOns.JalneVanNS.ViewModel
{
    /// <summary>
    /// Base view model shared by the provider tiles
    /// </summary>
    public class AggregateTileBaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// These names are the keys in TempProvidersList. They are also matched against the second
        /// part of a command parameter.
        /// </summary>
        public const string JalneVanViewModel = "JalneVanViewModel";
        public const string BillBoardViewModel = "BillBoardViewModel";
        public const string EMusicViewModel = "EMusicViewModel";
        public const string LiveNationViewModel = "LiveNationViewModel";
        public const string MTVViewModel = "MTVViewModel";

        /// <summary>
        /// This is static so the instance field initializers below can use it while building the
        /// background brushes.
        /// </summary>
        private static BrushConverter m_brushClickedConverter = new BrushConverter();

        /// <summary>
        /// This is static, so every view model reads and writes the same panel list. Setting
        /// PanelList raises the change only on the instance that set it.
        /// </summary>
        private static ObservableCollection<object> m_PanelList = new ObservableCollection<object>();

        /// <summary>
        /// Providers List
        /// </summary>
        public static ObservableCollection<ProviderCustomList> TempProvidersList = new ObservableCollection<ProviderCustomList>();

        /// <summary>
        /// Visibility Enum
        /// </summary>
        private Visibility m_FirstVisiblity;

        /// <summary>
        /// URI Path Source
        /// </summary>
        private Uri m_UriSource;

        /// <summary>
        /// Secondary Visibility Enum
        /// </summary>
        private Visibility m_SecondVisiblity = Visibility.Hidden;

        /// <summary>
        /// Third Visibility Enum
        /// </summary>
        private Visibility m_ThirdVisiblity = Visibility.Hidden;

        /// <summary>
        /// Music Control Visibility Enum
        /// </summary>
        private Visibility m_MusicControlVisiblity;

        /// <summary>
        /// Command invoking a view model method
        /// </summary>
        private RelayCommand m_DelegateCommand;

        /// <summary>
        /// Holding background color
        /// </summary>
        private SolidColorBrush m_BackgroundColor = (SolidColorBrush)m_brushClickedConverter.ConvertFrom(StrBackGroundColor);

        /// <summary>
        /// Top Background color
        /// </summary>
        private SolidColorBrush m_BackgroundColorTop = (SolidColorBrush)m_brushClickedConverter.ConvertFrom(StrBackGroundColorTop);

        /// <summary>
        /// Holds whether the content Control is visible
        /// </summary>
        private Visibility m_VisibleContentControl = Visibility.Hidden;

        /// <summary>
        /// Is the boolean value whether the item element is expanded
        /// </summary>
        private ExpandDirection m_IsExpanded = ExpandDirection.Left;

        /// <summary>
        /// Top background color string
        /// </summary>
        public const string StrBackGroundColorTop = "#262626";

        /// <summary>
        /// Background color string
        /// </summary>
        public const string StrBackGroundColor = "#000000";

        /// <summary>
        /// Initializes a new instance of the AggregateTileBaseViewModel class
        /// </summary>
        public AggregateTileBaseViewModel()
        {
        }

        /// <summary>
        /// Positions of the panels
        /// </summary>
        public enum PanelPosition
        {
            /// <summary>
            /// These values are indexes into PanelList, so Right puts content in slot 0.
            /// </summary>
            Right = 0,
            Left = 1,
            Top = 2,
            Bottom = 3,
            BottomLeft = 4,
            BottomRight = 5,
            TopLeft = 6,
            TopRight = 7
        }

        /// <summary>
        /// Gets or sets PanelList
        /// </summary>
        public ObservableCollection<Object> PanelList
        {
            get
            {
                return m_PanelList;
            }

            set
            {
                m_PanelList = value;
                OnPropertyChanged("PanelList");
            }
        }

        /// <summary>
        /// PropertyChanged event handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes property changed method
        /// </summary>
        /// <param name="propertyName">Input Property name</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // Listener exceptions are logged, not passed back to the setter that raised the
            // change.
            try
            {
                // The local copy keeps a handler removed between the check and the call from
                // causing a null call.
                PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            catch (Exception exException)
            {
                CLog.writeException(exException.Message, exException.TargetSite.ToString(), exException);
            }
        }

        /// <summary>
        /// Gets DelegateCommand
        /// </summary>
        public RelayCommand DelegateCommand
        {
            get
            {
                // The command is created once per instance, so bindings always get the same
                // object.
                if (m_DelegateCommand == null)
                {
                    // The lambda calls the virtual method, so an override in a derived class runs
                    // instead.
                    m_DelegateCommand = new RelayCommand((param) => this.InvokeViewModelMethod(param));
                }

                return m_DelegateCommand;
            }
        }

        /// <summary>
        /// Gets or sets SecondVisiblity
        /// Controls Visibility of second element on left
        /// </summary>
        public Visibility SecondVisiblity
        {
            get
            {
                return m_SecondVisiblity;
            }

            set
            {
                m_SecondVisiblity = value;
                OnPropertyChanged("SecondVisiblity");
            }
        }

        /// <summary>
        /// Gets or sets ThirdVisiblity
        /// Controls Visibility of second element on right
        /// </summary>
        public Visibility ThirdVisiblity
        {
            get
            {
                return m_ThirdVisiblity;
            }

            set
            {
                m_ThirdVisiblity = value;
                OnPropertyChanged("ThirdVisiblity");
            }
        }

        /// <summary>
        /// Gets or sets FirstVisiblity
        /// Controls Visibility of first element
        /// </summary>
        public Visibility FirstVisiblity
        {
            get
            {
                return m_FirstVisiblity;
            }

            set
            {
                m_FirstVisiblity = value;
                OnPropertyChanged("FirstVisiblity");
            }
        }

        /// <summary>
        /// Gets or sets IsExpanded.
        /// </summary>
        public ExpandDirection IsExpanded
        {
            get
            {
                return m_IsExpanded;
            }

            set
            {
                m_IsExpanded = value;
                OnPropertyChanged("IsExpanded");
            }
        }

        /// <summary>
        /// Gets or sets VisibleContentControl
        /// </summary>
        public Visibility VisibleContentControl
        {
            get
            {
                return m_VisibleContentControl;
            }

            set
            {
                m_VisibleContentControl = value;
                OnPropertyChanged("VisibleContentControl");
            }
        }

        /// <summary>
        /// Gets or sets MusicControlVisiblity
        /// Control visibility of Adjustment Of Media Controls
        /// </summary>
        public Visibility MusicControlVisiblity
        {
            get
            {
                return m_MusicControlVisiblity;
            }

            set
            {
                m_MusicControlVisiblity = value;
                OnPropertyChanged("MusicControlVisiblity");
            }
        }

        /// <summary>
        /// Gets or sets BackGroundColor
        /// </summary>
        public SolidColorBrush BackGroundColor
        {
            get
            {
                return m_BackgroundColor;
            }

            set
            {
                m_BackgroundColor = value;
                OnPropertyChanged("BackGroundColor");
            }
        }

        /// <summary>
        /// Gets or sets BackGroundColorTop
        /// </summary>
        public SolidColorBrush BackGroundColorTop
        {
            get
            {
                return m_BackgroundColorTop;
            }

            set
            {
                m_BackgroundColorTop = value;
                OnPropertyChanged("BackGroundColorTop");
            }
        }

        /// <summary>
        /// Optionally overriden by subclasses to get all media controls invoked before they are shown.
        /// </summary>
        /// <param name="parameter">Input parameter</param>
        public virtual void InvokeViewModelMethod(object parameter)
        {
            try
            {
                // The expected format is "MethodName,ProviderKey". For example,
                // "InitialiseRightSideView,BillBoardViewModel" gives the method name at index 0
                // and the key at index 1.
                string[] parameterList = parameter.ToString().Split(',');

                // Slot 1 must hold an ObservableCollection of ProviderCustomList. Fewer than two
                // slots, or another type there, throws, and the exception is logged.
                if (PanelList.ElementAt(1) != null)
                {
                    ObservableCollection<ProviderCustomList> activeProviders = (ObservableCollection<ProviderCustomList>)PanelList.ElementAt(1);

                    AggregateTileBaseViewModel viewmodel = null;
                    if (activeProviders != null)
                    {
                        foreach (ProviderCustomList listitem in activeProviders)
                        {
                            // A parameter without a comma makes index 1 out of range. That
                            // exception is caught and logged.
                            if (listitem.Key == parameterList[1])
                            {
                                viewmodel = listitem.Value;
                                break;
                            }
                        }

                        // An unknown key does nothing.
                        if (viewmodel != null)
                        {
                            Type myType = viewmodel.GetType();
                            // Only a public method with that exact name is found, and it must take
                            // no arguments. A missing name gives null and throws when invoked.
                            // Errors inside the method arrive wrapped in
                            // TargetInvocationException.
                            myType.GetMethod(parameterList[0]).Invoke(viewmodel, null);
                        }
                    }

                    viewmodel = null;
                    activeProviders = null;
                }
            }
            catch (ArgumentNullException argumentNULLException)
            {
                CLog.writeException(argumentNULLException.Message, argumentNULLException.TargetSite.ToString(), argumentNULLException);
            }
            catch (Exception exException)
            {
                CLog.writeException(exException.Message, exException.TargetSite.ToString(), exException);
            }
        }

        /// <summary>
        /// Gets or sets Uri source
        /// </summary>
        public Uri UriSource
        {
            get
            {
                return m_UriSource;
            }

            set
            {
                m_UriSource = value;
                OnPropertyChanged("UriSource");
            }
        }

        /// <summary>
        /// If any actions are preset before running the event
        /// </summary>
        /// <returns>Returns true as default if no preprocess exist in derived class</returns>
        public virtual bool Preprocess()
        {
            return true;
        }

        /// <summary>
        /// If any actions need to be run after running the event
        /// </summary>
        /// <returns>Returns true as default if no postprocess exist in derived class</returns>
        public virtual bool Postprocess()
        {
            return true;
        }
    }
}
