/*
 * Shows the stored kinetics methods as a filtered, sortable list with the parameters of the
 * selected one, and starts create, edit, import, export, delete, run, sign and verify actions on
 * them. RefreshMethods asks the data engine client for methods, but the list is refilled only in
 * Handle when an IKineticsMethodQueryEvent is published; Handle then restores the selection from
 * _selectedGuid. Setting SelectedMethod records that GUID, fills the detail fields through
 * LoadedMethodParamsToTableDetails and re-evaluates which commands are enabled. OnNavigatedTo can
 * preset _selectedGuid from a "methodID" parameter before refreshing, so navigation can choose
 * which method ends up selected.
 */
using DataStorage.SharedObjects_S;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Windows.Data;
using System.Collections.ObjectModel;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using CalraLio.Clients.Core.Interfaces.Security;
using Pegasus.Client.Core.CommonUI.Header;
using Pegasus.Client.Core.Messaging;
using SecurityInterfaces;
using System.Windows;
using CommonServiceLocator;
using Pegasus.Client.Core.Infrastructure;
using Pegasus.Client.Core.Infrastructure.Events;
using Pegasus.Client.Core.Infrastructure.Services;
using Pegasus.Client.Core.Resources.Localization;
using Prism.Mvvm;
using Pegasus.Common.Contracts.DataEngine;
using Prism.Services.Dialogs;
using Pegasus.Common.Constants;
using Pegasus.Client.Modules.PlatformLib;

namespace Pegasus.Client.Modules.Kinetics
{
    /// <summary>
    /// Displays the kinetics method and given parameters.
    /// </summary>
    public class KineticsSetupViewModel : BindableBase, INavigationAware
    {
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IFileDialogService _fileDialogService;
        private readonly ISignatureEngineClient _signatureEngineClient;

        /// <summary>
        /// The current selection; it is set through SelectedMethod so that _selectedGuid and the
        /// detail fields stay in step with it.
        /// </summary>
        private KineticsMethodData _selectedMethod;
        private ObservableCollection<KineticsMethodData> _loadedKineticsMethods;
        private ObservableCollection<KineticsStage> _kineticsMethodStages;
        private ICollectionView _loadedKineticsMethodsView;
        private bool _hasSecurity;
        private bool _sortDescending;
        /// <summary>
        /// Property path used as the single sort key; the initial value matches sorting option
        /// index 0, the method name.
        /// </summary>
        private string _sortingTerm = $"Method.MethodName";
        private string _filterString;
        private int _selectedSortingOptionIndex;
        private string _measurementRange;
        private string _waveLengthsToMonitor;
        private string _timeUnit;
        /// <summary>
        /// GUID of the method to reselect after the next query result; Guid.Empty means none is
        /// remembered, and Handle then picks the alphabetically first method.
        /// </summary>
        private Guid _selectedGuid = Guid.Empty;

        #region Commands
        public DelegateCommand CreateNewKineticsMethodCommand { get; }
        public DelegateCommand SortDirectionChangedCommand { get; }
        public DelegateCommand EditMethodCommand { get; }
        public DelegateCommand ImportMethodCommand { get; }
        public DelegateCommand ExportMethodCommand { get; }
        public DelegateCommand DeleteMethodCommand { get; }
        public DelegateCommand VerifyMethodCommand { get; }
        public DelegateCommand RunMethodCommand { get; }
        public DelegateCommand SignCommand { get; }
        #endregion

        public IDataEngineClient DataEngineClient { get; }

        public HeaderViewModel HeaderViewModel { get; set; }

        /// <summary>
        /// Queried from the security service on every read rather than cached; the create, import
        /// and export commands use it as their enabled condition.
        /// </summary>
        public bool AllowManagement
        {
            get => GlobalSettings.SecurityService.IsAccessAllowed("ManageKineticsMethods");
        }

        public KineticsMethodData SelectedMethod
        {
            get { return _selectedMethod; }
            set
            {
                SetProperty(ref _selectedMethod, value);

                // A non-null method updates the remembered GUID and the detail fields. A null one
                // clears the GUID but leaves MeasurementRange, TimeUnit, WaveLengthsToMonitor and
                // the stages showing their previous values; DeleteMethod clears those itself.
                if (_selectedMethod is not null)
                {
                    _selectedGuid = _selectedMethod.Method.MethodGroupDataId;
                    LoadedMethodParamsToTableDetails(_selectedMethod.Method);
                }
                else
                {
                    _selectedGuid = Guid.Empty;
                }

                // Edit, delete, import, export, run, sign and verify depend on the selection, so
                // their enabled state is re-evaluated on every change, including to null.
                EditMethodCommand?.RaiseCanExecuteChanged();
                DeleteMethodCommand?.RaiseCanExecuteChanged();
                ImportMethodCommand?.RaiseCanExecuteChanged();
                ExportMethodCommand?.RaiseCanExecuteChanged();
                RunMethodCommand?.RaiseCanExecuteChanged();
                SignCommand?.RaiseCanExecuteChanged();
                VerifyMethodCommand?.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Created lazily on first read so the collection view and bindings never see null; Handle
        /// clears and refills this same instance rather than replacing it.
        /// </summary>
        public ObservableCollection<KineticsMethodData> LoadedKineticsMethods
        {
            get
            {
                if (_loadedKineticsMethods == null)
                {
                    _loadedKineticsMethods = new System.Collections.ObjectModel.ObservableCollection<KineticsMethodData>();
                }
                return _loadedKineticsMethods;
            }
            set
            {
                SetProperty(ref _loadedKineticsMethods, value);
                // Raising the view's change notification makes bindings read
                // LoadedKineticsMethodsView again, and that getter refreshes it.
                RaisePropertyChanged(nameof(LoadedKineticsMethodsView));
            }
        }

        public ObservableCollection<KineticsStage> KineticsMethodStages
        {
            get
            {
                if (_kineticsMethodStages == null)
                {
                    _kineticsMethodStages = new System.Collections.ObjectModel.ObservableCollection<KineticsStage>();
                }
                return _kineticsMethodStages;
            }
            set { SetProperty(ref _kineticsMethodStages, value); }
        }

        /// <summary>
        /// Wraps LoadedKineticsMethods in its default WPF collection view, which carries the name
        /// filter from OnViewFilter and the sort description set by UpdateSorting.
        /// </summary>
        public ICollectionView LoadedKineticsMethodsView
        {
            get
            {
                if (_loadedKineticsMethodsView == null)
                {
                    _loadedKineticsMethodsView = CollectionViewSource.GetDefaultView(this.LoadedKineticsMethods);
                }
                _loadedKineticsMethodsView.Refresh();  //if nothing more, refresh is determined to be necessary, if any changes made to the data collection
                return _loadedKineticsMethodsView;
            }
            set { SetProperty(ref _loadedKineticsMethodsView, value); }
        }
        public bool HasSecurity
        {
            get { return _hasSecurity; }
            set { SetProperty(ref _hasSecurity, value); }
        }
        /// <summary>
        /// A new list is built on each read; its item order must match the indexes handled in
        /// SelectedSortingOptionIndex (0 name, 1 creation date, 2 author).
        /// </summary>
        public List<string> SortingOptions
        {
            get
            {
                return new List<string>
                {
                    Strings.Name,
                    Strings.CreationDate,
                    Strings.strAuthor
                };
            }
        }
        public bool SortDescending
        {
            get { return _sortDescending; }
            set { SetProperty(ref _sortDescending, value); }
        }
        public string FilterString
        {
            get { return _filterString; }
            set
            {
                SetProperty(ref _filterString, value);
                // Bindings that re-read the view after this notification trigger its Refresh,
                // which re-runs OnViewFilter with the new text.
                RaisePropertyChanged(nameof(LoadedKineticsMethodsView));
            }
        }
        public int SelectedSortingOptionIndex
        {
            get { return _selectedSortingOptionIndex; }
            set
            {
                SetProperty(ref _selectedSortingOptionIndex, value);

                // Maps the selected index to a property path on KineticsMethodData; for example,
                // index 1 gives "CreationDate". An index outside 0 to 2 keeps the previous term,
                // but the list is still re-sorted.
                switch (_selectedSortingOptionIndex)
                {
                    case 0:
                        _sortingTerm = $"Method.MethodName";
                        break;

                    case 1:
                        _sortingTerm = $"CreationDate";
                        break;

                    case 2:
                        _sortingTerm = $"Author";
                        break;
                }

                UpdateSorting();
            }
        }

        public string MeasurementRange
        {
            get { return _measurementRange; }
            set { SetProperty(ref _measurementRange, value); }
        }

        public string WaveLengthsToMonitor
        {
            get { return _waveLengthsToMonitor; }
            set { SetProperty(ref _waveLengthsToMonitor, value); }
        }

        public string TimeUnit
        {
            get { return _timeUnit; }
            set { SetProperty(ref _timeUnit, value); }
        }
        public KineticsSetupViewModel(
            IRegionManager regionManager,
            ISecurityService securityService,
            IDataEngineClient dataEngineClient,
            IEventAggregator eventAggregator,
            IFileDialogService fileDialogService,
            IDialogService dialogService,
            IDispatcherService dispatcherService,
            IInstrumentConfigClient instrumentConfigClient,
            ISignatureEngineClient signatureEngineClient)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _fileDialogService = fileDialogService;
            _signatureEngineClient = signatureEngineClient;
            DataEngineClient = dataEngineClient;
            HeaderViewModel = new HeaderViewModel(regionManager, securityService, eventAggregator, fileDialogService, dispatcherService, instrumentConfigClient);

            // Handle is the only code that fills the method list, so query results reach this view
            // only through this subscription.
            _eventAggregator.GetEvent<PubSubEvent<IKineticsMethodQueryEvent>>().Subscribe(Handle);

            SortDirectionChangedCommand = new DelegateCommand(() => { SortDirectionChanged(); });
            // Commands gated by AllowManagement are re-evaluated only when RaiseCanExecuteChanged
            // is called; the SelectedMethod setter does that for import and export but not for
            // create.
            CreateNewKineticsMethodCommand = new DelegateCommand(() => { CreateNewKineticsMethod(); }, () => { return AllowManagement; });
            EditMethodCommand = new DelegateCommand(() => { EditMethod(); }, () => { return SelectedMethod != null; });
            DeleteMethodCommand = new DelegateCommand(() => { DeleteMethod(); }, () => { return SelectedMethod != null; });
            RunMethodCommand = new DelegateCommand(() => { RunMethod(); }, () => { return SelectedMethod != null; });
            ImportMethodCommand = new DelegateCommand(() => { ImportMethod(); }, () => { return AllowManagement; });
            ExportMethodCommand = new DelegateCommand(() => { ExportMethod(); }, () => { return AllowManagement; });
            SignCommand = new DelegateCommand(() => { SignMethod(); }, () => { return CanSignMethod(); });
            VerifyMethodCommand = new DelegateCommand(() => { VerifyMethod(); }, () => { return CanVerifyMethod(); });

            // Sign and verify need this flag as well as a selection.
            HasSecurity = !GlobalSettings.HasNoSecurity;

            // Reading the view here also creates the default view over the lazily created
            // collection, so the filter is attached before any data arrives.
            this.LoadedKineticsMethodsView.Filter += this.OnViewFilter;
        }

        private bool CanVerifyMethod()
        {
            return HasSecurity && SelectedMethod != null;
        }

        private void VerifyMethod()
        {
            // The message shown depends only on whether the signature engine reports the selected
            // method as verified.
            bool verified = _signatureEngineClient.Verify(SelectedMethod);
            MessageBoxWPF.Show(verified ? Strings.MethodVerified : Strings.MethodNotVerified, Strings.AppKinetics, MessageBoxButton.OK, !verified);
        }

        /// <summary>
        /// Indicate if the user is able to "sign" the displayed kinetics method.
        /// </summary>
        private bool CanSignMethod()
        {
            return HasSecurity && SelectedMethod != null;
        }

        private void SignMethod()
        {
            // The signer name passed is the operating-system account name from
            // Environment.UserName.
            _signatureEngineClient.Sign(SelectedMethod, Environment.UserName);
        }

        private void RunMethod()
        {
            // The run view receives the whole KineticsMethodData object under the "SelectedMethod"
            // key, not just its ID.
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("SelectedMethod", SelectedMethod);

            _regionManager.RequestNavigate("ContentRegion", nameof(KineticsRunView), parameters);
        }

       
        private void ExportMethod()
        {
            string fileName = _fileDialogService.ShowSaveFileDialog(Strings.MethodFileFilter);
            // A null file name ends the export without writing anything.
            if (fileName == null) return;
            // File.Create overwrites any existing file, and the XML comes from XmlSerializer for
            // KineticsMethodData, the same type ImportMethod reads back.
            using (var stream = File.Create(fileName))
            {
                new XmlSerializer(typeof(KineticsMethodData)).Serialize(stream, SelectedMethod);
            }
        }

        private void ImportMethod()
        {
            string fileName = _fileDialogService.ShowOpenFileDialog(Strings.MethodFileFilter);
            if (fileName == null) return;
            using (var stream = File.OpenRead(fileName))
            {
                // The deserialized method is passed to the data engine as an add-or-update, and
                // RefreshMethods then requests the list again so Handle can show the result.
                DataEngineClient.AddOrUpdateKineticsMethod((KineticsMethodData)new XmlSerializer(typeof(KineticsMethodData)).Deserialize(stream));
            }
            RefreshMethods();
        }

        private void DeleteMethod()
        {
            // Nothing is deleted unless the user confirms with OK.
            if (MessageBoxWPF.Show(Strings.MethodDeleteConfirm, ConfirmSequenceDeleteDialog.Title, MessageBoxButton.OKCancel, false) == MessageBoxWPF.MessageBoxResultWPF.OK)
            {
                // The audit text is built from the method name before the delete call is made.
                string kineticsMethodName = string.Format(Strings.KineticsAuditMessage, SelectedMethod.Method.MethodName);

                DataEngineClient.DeleteKineticsMethod(SelectedMethod);
                // The list and SelectedMethod are not changed here; only the detail fields are
                // emptied, and the list changes when the next query event reaches Handle.
                KineticsMethodStages.Clear();
                MeasurementRange = String.Empty;
                TimeUnit = String.Empty;
                WaveLengthsToMonitor = String.Empty;

                //Audit log
                List<string> auditData = new List<string>() { kineticsMethodName, string.Empty, kineticsMethodName };
                // The audit data holds the method name in the first and third positions with an
                // empty second entry, and the event is filed under EDIT_KINETICS_METHOD with a new
                // GUID.
                string toDetailedMsg = Strings.KineticsAuditDeleted;
                GlobalSettings.SecurityService.AddAuditEvent(AuditEventId.EDIT_KINETICS_METHOD, AuditEventCategory.UPDATED_SYSTEM_SETTINGS, AuditEventSeverity.NORMAL, auditData, toDetailedMsg, Guid.NewGuid(), kineticsMethodName);
            }
        }

        private void EditMethod()
        {
            // The edit view is resolved from the service locator and its view model is taken from
            // its DataContext; if that is not a KineticsEditViewModel, the edit does nothing.
            var kineticsMethodEditingView = ServiceLocator.Current.GetInstance<KineticsEditView>();
            var kineticsMethodEditingViewModel = kineticsMethodEditingView?.DataContext as KineticsEditViewModel;
            if (kineticsMethodEditingViewModel == null) return;

            kineticsMethodEditingViewModel.EditingExistingMethod = true;
            // Maps each method's GUID in "D" form, which is hyphenated, to its name, skipping any
            // method whose name is already present so that only the first method per name is kept;
            // for example, two methods both named "Rate" give one entry.
            Dictionary<string, string> existingMethodDic = new Dictionary<string, string>();
            foreach (KineticsMethodData method in LoadedKineticsMethods)
            {
                if (!existingMethodDic.ContainsValue(method.Method.MethodName))
                {
                    existingMethodDic.Add(method.Method.MethodGroupDataId.ToString("D"), method.Method.MethodName);
                }
            }
            kineticsMethodEditingViewModel.ExistingMethodDic = existingMethodDic;

            var region = _regionManager?.Regions["ContentRegion"];
            //An existing "KineticsEditView" in the ContentRegion has to be removed before adding a new one.
            if (region?.GetView(nameof(KineticsEditView)) is KineticsEditView view)
            {
                region.Remove(view);
            }
            // The view is added under the type name that the RequestNavigate call below uses.
            region.Add(kineticsMethodEditingView, nameof(KineticsEditView));

            // The edit view gets the parameters object and the method's tags separately, under the
            // keys "method" and "tags".
            var navigationParameters = new NavigationParameters
            {
                { "method", SelectedMethod.Method },
                { "tags", SelectedMethod.Tags }
            };

            _regionManager?.RequestNavigate("ContentRegion", nameof(KineticsEditView), navigationParameters);
        }

        private void CreateNewKineticsMethod()
        {
            var kineticsMethodEditingView = ServiceLocator.Current.GetInstance<KineticsEditView>();
            var kineticsMethodEditingViewModel = (KineticsEditViewModel)kineticsMethodEditingView.DataContext;
            kineticsMethodEditingViewModel.EditingExistingMethod = false;
            // Unlike EditMethod, this dictionary takes every loaded method, keyed by GUID in "D"
            // form, without skipping repeated names.
            kineticsMethodEditingViewModel.ExistingMethodDic = LoadedKineticsMethods?.ToDictionary(i => i.Method.MethodGroupDataId.ToString("D"), i => i.Method.MethodName);

            var region = _regionManager?.Regions["ContentRegion"];
            //An existing "KineticsEditView" in the ContentRegion has to be removed before adding a new one.
            if (region?.GetView(nameof(KineticsEditView)) is KineticsEditView view)
            {
                region.Remove(view);
            }
            region.Add(kineticsMethodEditingView, nameof(KineticsEditView));
            // The new-method view is activated directly rather than navigated to, so it receives
            // no navigation parameters.
            region.Activate(kineticsMethodEditingView);
        }

        private void SortDirectionChanged()
        {
            // Toggles the direction and applies the single sort description again at once.
            SortDescending = !SortDescending;
            UpdateSorting();
        }

        /// <summary>
        /// Method to refresh the Kinetics Methods
        /// </summary>
        public void RefreshMethods()
        {
            //Request for existing kinetics methods from data engine
            DataEngineClient.QueryKineticsMethods();
        }

        /// <summary>
        /// Update the UI and raise Property Changed events using Dispatcher
        /// </summary>
        private void Handle(IKineticsMethodQueryEvent message)
        {
            try
            {
                // Runs synchronously on the UI thread, because the bound ObservableCollection and
                // its view can only be changed there; any exception raised inside is caught below
                // and discarded.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // The same collection instance is cleared and refilled, so the view keeps its
                    // filter and sort.
                    LoadedKineticsMethods?.Clear();

                    if (message.Methods == null || message.Methods.Count == 0)
                    {
                        // An empty or missing result also clears the selection, which resets
                        // _selectedGuid to Guid.Empty.
                        SelectedMethod = null;
                        //Method list is empty, return now
                        return;
                    }

                    foreach (var method in message.Methods)
                    {
                        LoadedKineticsMethods.Add(method);
                    }

                    
                    // Picks the alphabetically first method by name whatever the current sort
                    // order; for example, methods "Beta" and "Alpha" select "Alpha".
                    if (_selectedGuid == Guid.Empty)
                    {
                        //null guid means this is the first query done after loading the view
                        SelectedMethod = LoadedKineticsMethods.OrderBy(x => x.Method.MethodName).First();
                    }
                    else
                    {
                        // If the remembered method no longer exists, the selection is cleared
                        // as for an empty list.
                        var query = LoadedKineticsMethods.Where(m => m.Method.MethodGroupDataId == _selectedGuid);
                        // Where never returns null, so the count alone decides; a match is
                        // selected again, which reloads its detail fields.
                        if (query != null && query.Count() > 0)
                        {
                            SelectedMethod = query.First();
                        }
                        else
                        {
                            SelectedMethod = null;
                        }
                    }
                });
            }
            catch (Exception exc)
            {
                // ignored
            }
        }

        private void UpdateSorting()
        {
            // Earlier descriptions are cleared so only one sort key applies; for example, after
            // choosing index 2 and toggling the direction it sorts by "Author" descending.
            LoadedKineticsMethodsView.SortDescriptions.Clear();
            LoadedKineticsMethodsView.SortDescriptions.Add(new SortDescription(_sortingTerm, SortDescending ? ListSortDirection.Descending : ListSortDirection.Ascending));
            LoadedKineticsMethodsView.Refresh();
        }

        /// <summary>
        /// Implements the kinetics method's search filter - using method name
        /// </summary>
        /// <param name="obj"></param> Represents a kinetics method
        private bool OnViewFilter(object obj)
        {
            // Items that are not KineticsMethodData always pass the filter.
            if (obj is KineticsMethodData kineticsMethodData && kineticsMethodData != null)
            {
                if (string.IsNullOrEmpty(this.FilterString))
                {
                    return true;
                }
                else
                {
                    // Case-insensitive substring match using ToLower on both sides; for example,
                    // the filter "abs" keeps "ABS Rate Test".
                    return kineticsMethodData.Method.MethodName.ToLower().Contains(this.FilterString.ToLower());
                }
            }

            return true;
        }

        /// <summary>
        /// Fill the kinetics parameter details on the driect load from the all method view itself
        /// </summary>
        private void LoadedMethodParamsToTableDetails(KineticsMethodParametersInfo methodInfo)
        {
            // Runs on the UI dispatcher because it sets bound properties and replaces the stages
            // collection.
            Application.Current.Dispatcher.Invoke(() =>
            {
                var mrStart = methodInfo.MeasurementStartWavelength;
                var mrEnd = methodInfo.MeasurementEndWavelength;
                // For example, start 200 and end 800 give "200 - 800 (nm)", formatted with the
                // current culture.
                MeasurementRange = mrStart.ToString(CultureInfo.CurrentCulture) + " - " + mrEnd.ToString(CultureInfo.CurrentCulture) + " (nm)";

                List<double> wavelengths = methodInfo.WavelengthsToMonitor;
                if (wavelengths != null && wavelengths.Count > 0)
                {
                    StringBuilder wavelengthsToMonitor = new StringBuilder();
                    foreach (double wavelength in wavelengths)
                    {
                        // Each wavelength is truncated to an integer, not rounded, and followed by
                        // a comma; for example, 254.7 and 340.2 build "254,340,".
                        wavelengthsToMonitor.Append(((int)wavelength).ToString(CultureInfo.CurrentCulture)).Append(",");
                    }

                    // The trailing comma is replaced with "(nm)", giving "254,340(nm)"; a null or
                    // empty list leaves WaveLengthsToMonitor at its previous value.
                    if (wavelengthsToMonitor.Length > 1)
                        wavelengthsToMonitor.Remove(wavelengthsToMonitor.Length - 1, 1).Append("(nm)");

                    this.WaveLengthsToMonitor = wavelengthsToMonitor.ToString();

                }

                // Any time unit other than minutes is shown as seconds.
                TimeUnit = MethodValidation.GetKineticsMethodTimeUnitString(methodInfo.TimeUnits);

                if (methodInfo.Stages != null)
                {
                    // Assigning a new collection makes KineticsMethodStages raise a change
                    // notification; a null Stages list keeps the previous stages on display.
                    KineticsMethodStages = new ObservableCollection<KineticsStage>(methodInfo.Stages);
                }
            });
        }

        /// <summary>
        /// Flag indicating if this view should be reused or a new instance created
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this instance, so _selectedGuid, the filter and the
            // sort settings persist across navigations.
            return true;
        }

        /// <summary>
        /// Clean up resources when navigating from this view to a new View
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Method called when navigating to this view - just prior to display
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Announces the kinetics view as the active application view before loading the list.
            _eventAggregator.GetEvent<ApplicationChangeEvent>().Publish(ApplicationViewName.KineticsView);
            // A "methodID" string replaces the remembered selection, and Guid.Parse throws if it
            // is not a valid GUID; the refresh result then selects that method, or nothing if it
            // is absent.
            if (navigationContext.Parameters["methodID"] is string methodID)
            {
                //override the properties settings
                _selectedGuid = Guid.Parse(methodID);
            }
            RefreshMethods();
        }
    }
}
