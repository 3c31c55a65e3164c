/*
 * A base view model for an aggregate tile that exposes visibility flags, background brushes, an
 * expand direction, a URI and a panel list, each raising PropertyChanged when set. The panel list
 * sits in a static field, so all instances share it. A lazily built command forwards its parameter
 * to InvokeViewModelMethod. That method looks up a provider by key in the second panel and calls a
 * named method on it through reflection.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using JalneVan.SimpleTapAddOns.Command;
using Evritra.TVT.Core.Logging;
using JalneVan.SimpleTapAddOns.Model;
namespace JalneVan.SimpleTapAddOns.ViewModel
{
    public class AggregateTileBaseViewModel : INotifyPropertyChanged
    {

        public AggregateTileBaseViewModel()
        {
        }

        public enum PanelPosition
        {
            Right,Left,Top,Bottom,BottomLeft,BottomRight,TopLeft,TopRight
        }
        /// <summary>
        /// One converter shared by all instances, used here only to parse the hex strings of the
        /// default brushes.
        /// </summary>
        private static BrushConverter m_brushClickedConverter = new BrushConverter();
        /// <summary>
        /// Static, so setting PanelList on one instance replaces the list seen by every instance,
        /// while only that instance raises PropertyChanged.
        /// </summary>
        private static ObservableCollection<object> m_PanelList = new ObservableCollection<object>();
        public static ObservableCollection<ProviderCustomList> TempProvidersList = new ObservableCollection<ProviderCustomList>();

        public ObservableCollection<object> PanelList
        {
            get { return m_PanelList; }
            set
            {
                m_PanelList = value;
                OnPropertyChanged("PanelList");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Exceptions thrown by subscribed handlers are logged and swallowed, so a failing listener
        /// does not abort the setter that raised the event.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            try
            {
                PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "OnPropertyChanged", ex);
            }
        }

        private RelayCommand m_DelegateCommand;
        public RelayCommand DelegateCommand
        {
            get
            {
                // Built once on first access, so every binding shares the same command. It
                // forwards its parameter unchanged to the virtual InvokeViewModelMethod, so
                // overrides can change the dispatch.
                if (m_DelegateCommand == null)
                {
                    m_DelegateCommand = new RelayCommand((param)=> 
                        {
                            InvokeViewModelMethod(param); 
                        });
                }

                return m_DelegateCommand;
            }               
        }

        private Visibility m_SecondVisiblity = Visibility.Hidden;
        public Visibility SecondVisiblity
        {
            get { return m_SecondVisiblity; }
            set 
            {
                m_SecondVisiblity = value; 
                OnPropertyChanged("SecondVisiblity");
            }
        }

        private Visibility m_ThirdVisiblity = Visibility.Hidden;
        public Visibility ThirdVisiblity
        {
            get { return m_ThirdVisiblity; }
            set 
            {
                m_ThirdVisiblity = value; 
                OnPropertyChanged("ThirdVisiblity");
            }
        }

        /// <summary>
        /// With no initializer, this and m_MusicControlVisiblity start as Visibility.Visible, the
        /// enum's zero value, unlike the Hidden defaults of the other flags.
        /// </summary>
        private Visibility m_FirstVisiblity;
        
        public Visibility FirstVisiblity
        {
            get { return m_FirstVisiblity; }
            set
            {
                m_FirstVisiblity = value;
                OnPropertyChanged("FirstVisiblity");
            }
        }

        private SolidColorBrush m_BackgroundColor = ((SolidColorBrush)m_brushClickedConverter.ConvertFrom("#000000"));
        private SolidColorBrush m_BackgroundColorTop = ((SolidColorBrush)m_brushClickedConverter.ConvertFrom("#262626"));
       
        /// <summary>
        /// Holds an ExpandDirection rather than a flag, starting at Left.
        /// </summary>
        private ExpandDirection m_IsExpanded = ExpandDirection.Left;
       
        public ExpandDirection IsExpanded
        {
            get { return m_IsExpanded; }
            set
            {
                m_IsExpanded = value;
                OnPropertyChanged("IsExpanded");
            }
        }

        private Visibility m_VisibleContentControl = Visibility.Hidden;

        public Visibility VisibleContentControl
        {
            get { return m_VisibleContentControl; }
            set {
                m_VisibleContentControl = value;
                OnPropertyChanged("VisibleContentControl");
            } 
        }

        private Visibility m_MusicControlVisiblity;

        public Visibility MusicControlVisiblity
        {
            get { return m_MusicControlVisiblity; }
            set
            {
                m_MusicControlVisiblity = value;
                OnPropertyChanged("MusicControlVisiblity");
            }
        }
        public SolidColorBrush BackGroundColor
        {
            get { return m_BackgroundColor; }
            set 
            {
                m_BackgroundColor = value;
                OnPropertyChanged("BackGroundColor");
            }
        }

        public SolidColorBrush BackGroundColorTop
        {
            get { return m_BackgroundColorTop; }
            set
            {
                m_BackgroundColorTop = value;
                OnPropertyChanged("BackGroundColorTop");
            }
        }

        /// <summary>
        /// The parameter is read as "MethodName,Key". For "Refresh,Weather", the provider whose Key
        /// is "Weather" has its public parameterless Refresh method invoked.
        /// </summary>
        public virtual void InvokeViewModelMethod(object  parameter)
        {
            try
            {
                string[] arguments = parameter.ToString().Split(new char[] { ',' });
                
                // Takes the element at index 1 of PanelList and casts it to a provider collection.
                // With fewer than two panels, or another type there, ElementAt or the cast throws
                // and the catch below logs it.
                var managerByName =
                                    (from object temp in PanelList
                                     select temp
                                             ).ElementAt(1);
                ObservableCollection<ProviderCustomList> providers = (ObservableCollection<ProviderCustomList>)managerByName;
                // FirstOrDefault yields null when no key matches, so GetType then throws a
                // NullReferenceException, which is logged rather than rethrown.
                var viewModel =  (from ProviderCustomList temp in providers
                                 where temp.Key == arguments[1]
                                 select temp.Value).FirstOrDefault();

                Type type = viewModel.GetType();

                // GetMethod returns null for an unknown name, and Invoke with a null argument
                // array fits only a method without parameters. Either failure ends in the general
                // catch.
                type.GetMethod(arguments[0]).Invoke(viewModel, null);
                type = null;
                viewModel = null;
                managerByName = null;
            }
            catch (ArgumentNullException argumentNull)
            {
                CLog.writeException(argumentNull.Message, "InvokeViewModelMethod", argumentNull);
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, "InvokeViewModelMethod", ex);
            }            
        }
        private Uri m_UriSource;

        public Uri UriSource
        {
            get { return m_UriSource; }
            set { 
                m_UriSource = value;
                OnPropertyChanged("UriSource");
            }
        }

        /// <summary>
        /// Both hooks only return true here. Derived classes override them to supply their own
        /// result.
        /// </summary>
        public virtual bool Preprocess()
        {
            return true;
        }

        public virtual bool Postprocess()
        {
            return true;
        }
    }  
}
