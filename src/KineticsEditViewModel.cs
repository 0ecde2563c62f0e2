/*
 * Backs the screen for creating or editing a kinetics method: the user picks a measurement range,
 * one to five timed stages, a time unit and three wavelengths to monitor, and any change to these
 * reruns validation, which decides whether the save commands are enabled. Navigation passes in an
 * existing method and its tags, and LoadMethodToEditor copies them into the bound properties on
 * the UI dispatcher. Saving builds a KineticsMethodParametersInfo from the properties, subscribes
 * a one-shot handler to the add-or-update event and hands the data to the data engine. When that
 * event reports success, the handler writes an audit entry and, unless signing is forced,
 * navigates back to the setup view. Save As first asks for a new name and assigns a fresh group
 * id, so the result is stored as a separate method.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DataStorage.SharedObjects;
using DataStorage.SharedObjects_S;
using CalraLio.Clients.Core.Interfaces.Security;
using Pegasus.Client.Core.CommonUI.Dialogs;
using Pegasus.Client.Core.CommonUI.Header;
using Pegasus.Client.Core.Infrastructure;
using Pegasus.Client.Core.Infrastructure.Services;
using Pegasus.Client.Core.Messaging;
using Pegasus.Client.Core.ViewObjects;
using Pegasus.Common.Constants;
using Pegasus.Common.Contracts.DataEngine;
using Pegasus.Common.Utilities;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using Pegasus.Client.Core.Resources.Localization;
using Pegasus.Common.Contracts.Instrument;
using SecurityInterfaces;

namespace Pegasus.Client.Modules.Kinetics
{
    /// <summary>
    /// View model for the kinetics method editor; through INavigationAware the region manager
    /// passes it the method to edit in OnNavigatedTo.
    /// </summary>
    public class KineticsEditViewModel : BindableBase, INavigationAware
    {
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IDialogService _dialogService;

        #region Properties

        public IDataEngineClient DataEngineClient { get; }
        public ISignatureEngineClient SignatureEngineClient { get; }


        /// <summary>
        /// Decides how CheckUniqueMethodName treats a matching name and whether the audit text says
        /// modified or created; nothing in this class sets it.
        /// </summary>
        public bool EditingExistingMethod { get; set; }

        ObservableCollection<string> _measurementRangeTypes;
        /// <summary>
        /// Keys are compared with the group id formatted with "D" in CheckUniqueMethodName, and
        /// values are method names; the values also fill the Save As dialog's list. When it is
        /// null, the uniqueness check always passes.
        /// </summary>
        public Dictionary<string, string> ExistingMethodDic { get; set; }

        /// <summary>
        /// ResetToDefault and Save As give this a fresh Guid, a loaded method keeps its own, and it
        /// is sent to the setup view when navigating back.
        /// </summary>
        public Guid MethodGroupDataId { get; set; }

        public HeaderTemplateViewModel HeaderViewModel { get; set; }

        /// <summary>
        /// The four labels follow the indices handled in SelectedMeasurementRangeIndex: UV,
        /// visible, UV-Vis, then custom.
        /// </summary>
        public ObservableCollection<string> MeasurementRangeTypes
        {
            get
            {
                // While nothing has been assigned, each read builds a new default list without
                // storing it in the field.
                return _measurementRangeTypes ?? new ObservableCollection<string>()
                {
                   Strings.strUvRange,
                   Strings.strVisibleRange,
                   Strings.strUvVisRange,
                    Strings.strCustomRange
                };
            }
            set => SetProperty(ref _measurementRangeTypes, value);
        }

        /// <summary>
        /// Fixed count of monitored wavelengths, used both by the lazy list in WavelengthsToMonitor
        /// and by the copy loop in LoadMethodToEditor.
        /// </summary>
        private readonly int _wavelengthToMonitorNum = 3;

        private ObservableCollection<string> _tags;

        public ObservableCollection<string> Tags
        {
            get => _tags ?? (_tags = new ObservableCollection<string>());
            set => SetProperty(ref _tags, value);
        }

        private int _selectedMeasurementRangeIndex;
        public int SelectedMeasurementRangeIndex
        {
            get => _selectedMeasurementRangeIndex;
            set
            {
                // The result of SetProperty is not checked, so choosing the same index again still
                // reapplies its preset and overwrites start and end values typed by the user.
                SetProperty(ref _selectedMeasurementRangeIndex, value);
                // Each index maps to a preset start and end wavelength; 3 and any other value fall
                // to the custom preset. Writing the wavelengths through their setters also reruns
                // validation when they change.
                switch (_selectedMeasurementRangeIndex)
                {
                    case 0:
                        MeasurementStartWavelength = WavelengthConstants.UvStartWavelength;
                        MeasurementEndWavelength = WavelengthConstants.UvEndWavelength;
                        break;
                    case 1:
                        MeasurementStartWavelength = WavelengthConstants.VisStartWavelength;
                        MeasurementEndWavelength = WavelengthConstants.VisEndWavelength;
                        break;
                    case 2:
                        MeasurementStartWavelength = WavelengthConstants.UvvisStartWavelength;
                        MeasurementEndWavelength = WavelengthConstants.UvvisEndWavlength;
                        break;
                    case 3:
                    default:
                        MeasurementStartWavelength = WavelengthConstants.CustomStartWavelength;
                        MeasurementEndWavelength = WavelengthConstants.CustomEndWavelength;
                        break;
                }

                // IsEnableMeasurementRange is derived from the index, so it has to be re-announced
                // here for the range fields to follow the custom choice.
                RaisePropertyChanged(nameof(IsEnableMeasurementRange));
                RaisePropertyChanged(nameof(WavelengthsToMonitor));
            }
        }

        private bool _isEnableMeasurementRange;
        public bool IsEnableMeasurementRange
        {
            get
            {
                // The value is recomputed from the index on every read, so anything written
                // through the setter is replaced at the next read.
                _isEnableMeasurementRange = SelectedMeasurementRangeIndex == 3;
                return _isEnableMeasurementRange;
            }
            set => SetProperty(ref _isEnableMeasurementRange, value);
        }

        private double _measurementStartWavelength = WavelengthConstants.UvStartWavelength;

        public double MeasurementStartWavelength
        {
            get => _measurementStartWavelength;
            set
            {
                // Dependents are notified and validation reruns only when the value really
                // changes.
                if (SetProperty(ref _measurementStartWavelength, value))
                {
                    RaisePropertyChanged(nameof(WavelengthsToMonitor));
                    ValidateMethod();
                }
            }
        }

        private double _measurementEndWavelength = WavelengthConstants.UvEndWavelength;
        /// <summary>
        /// end wavelength of measurement
        /// </summary>
        public double MeasurementEndWavelength
        {
            get => _measurementEndWavelength;
            set
            {
                if (SetProperty(ref _measurementEndWavelength, value))
                {
                    RaisePropertyChanged(nameof(WavelengthsToMonitor));
                    ValidateMethod();
                }
            }
        }

        private int _selectedTimeUnitIndex;
        /// <summary>
        /// unit of time in or between stages
        /// </summary>
        public int SelectedTimeUnitIndex
        {
            get => _selectedTimeUnitIndex;
            set
            {
                SetProperty(ref _selectedTimeUnitIndex, value);
                ValidateMethod();
            }
        }

        private ObservableCollection<KineticsWavelengthToMonitor> _wavelengthsToMonitor;
        public ObservableCollection<KineticsWavelengthToMonitor> WavelengthsToMonitor
        {
            get
            {
                // The items are created on first read, named from ItemNameFormat with numbers
                // starting at 1, and all start at the current start wavelength; with the UV preset
                // active, all three begin at the UV start value.
                if (_wavelengthsToMonitor == null)
                {
                    _wavelengthsToMonitor = new ObservableCollection<KineticsWavelengthToMonitor>();
                    for (int i = 0; i < _wavelengthToMonitorNum; i++)
                    {
                        var wavelength = new KineticsWavelengthToMonitor()
                        {
                            ItemName = string.Format(KineticsWavelengthToMonitor.ItemNameFormat, i + 1),
                            Wavelength = MeasurementStartWavelength
                        };
                        // Each item reports its changes here, so editing a monitored wavelength
                        // updates IsValid and the save commands.
                        wavelength.PropertyChanged += WavelengthItem_PropertyChanged;
                        _wavelengthsToMonitor.Add(wavelength);
                    }
                }
                return _wavelengthsToMonitor;
            }
            set => SetProperty(ref _wavelengthsToMonitor, value);
        }

        private void WavelengthItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ValidateMethod();
        }

        private ObservableCollection<KineticsStageObservable> _kineticsMethodStages;

        public ObservableCollection<KineticsStageObservable> KineticsMethodStages
        {
            get => _kineticsMethodStages ?? (_kineticsMethodStages = new ObservableCollection<KineticsStageObservable>());
            set => SetProperty(ref _kineticsMethodStages, value);
        }


        private int _selectedStageNum = 1;
        public int SelectedStageNum
        {
            get => _selectedStageNum;
            set
            {
                SetProperty(ref _selectedStageNum, value);
                // Grows the list to the chosen count with default stages of 2.0 interval time and
                // one interval, each hooked for validation.
                while (KineticsMethodStages.Count < _selectedStageNum)
                {
                    var newStage = new KineticsStageObservable()
                    {
                        IntervalTime = 2.0f,
                        NumberOfIntervals = 1
                    };
                    newStage.PropertyChanged += KineticsStage_PropertyChanged;
                    KineticsMethodStages.Add(newStage);
                }

                // Shrinks from the end; going from 4 stages to 2 removes stage 4 then stage 3 and
                // leaves the first two unchanged.
                while (KineticsMethodStages.Count > _selectedStageNum)
                {
                    var lastStage = KineticsMethodStages[KineticsMethodStages.Count - 1];
                    // The handler is detached before removal so a removed stage no longer triggers
                    // validation.
                    lastStage.PropertyChanged -= KineticsStage_PropertyChanged;
                    KineticsMethodStages.Remove(lastStage);
                }
            }
        }

        private void KineticsStage_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ValidateMethod();
        }

        /// <summary>
        /// The selected index is cast straight to TimeUnitsEnum when saving and from it when
        /// loading, so the entry order has to follow that enum.
        /// </summary>
        public List<string> TimeUnits => new List<string>()
        {
            Strings.strTimeInSecond, Strings.TimeInMinute
        };

        /// <summary>
        /// Stage counts offered by the editor for SelectedStageNum.
        /// </summary>
        public List<int> StageNums => new List<int>()
        {
            1, 2, 3, 4, 5
        };

        private string _methodName;
        // Bug #902292, added 50 char length limit of method name
        public string MethodName
        {
            get => _methodName;
            set
            {
                // firstly check length and substring as needed, then remove illegal characters
                var nameToSet = value.Length > 50 ? value.Substring(0, 50) : value;
                _methodName = FilePathSanitizer.RemoveIllegalCharFromFileName(nameToSet);

                // True only when something other than whitespace remains after sanitizing.
                MethodNameSet = !string.IsNullOrEmpty(_methodName?.Trim());
                ValidateMethod();
                // Raised without an equality check because the stored value can differ from what
                // was typed, and the bound field must show the sanitized text.
                RaisePropertyChanged(nameof(MethodName));
            }
        }

        private bool _methodNameSet;
        public bool MethodNameSet
        {
            get => _methodNameSet;
            set => SetProperty(ref _methodNameSet, value);
        }

        private string _methodDescription;
        public string MethodDescription
        {
            get => _methodDescription;
            set => SetProperty(ref _methodDescription, value);
        }

        private bool _isEditableOperation;
        public bool IsEditableOperation
        {
            // Set to true when a method is loaded into the editor.
            get => _isEditableOperation;
            set => SetProperty(ref _isEditableOperation, value);
        }

        public DelegateCommand SaveCommand { get; }
        public DelegateCommand SaveAsCommand { get; }
        #endregion Properties

        /// <summary>
        /// Name captured at save time and used for the audit text once the data engine confirms the
        /// save.
        /// </summary>
        private string curMethodName;
        /// <summary>
        /// Holds the id reported by the most recent successful save event.
        /// </summary>
        private Guid methodId;
        /// <summary>
        /// The signature engine client passed in is not stored; the header view model gets its own
        /// set of services.
        /// </summary>
        public KineticsEditViewModel(IRegionManager regionManager, ISecurityService securityService, IDataEngineClient dataEngineClient,
            IEventAggregator eventAggregator, IFileDialogService fileDialogService, IDialogService dialogService, IDispatcherService dispatcherService, IInstrumentConfigClient instrumentConfigClient, ISignatureEngineClient signatureEngineClient)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _dialogService = dialogService;
            DataEngineClient = dataEngineClient;
            HeaderViewModel = new HeaderTemplateViewModel(regionManager, securityService, eventAggregator, fileDialogService, dispatcherService, instrumentConfigClient);
            SaveCommand = new DelegateCommand(SaveMethod, CanSaveCommand);
            SaveAsCommand = new DelegateCommand(SaveAsMethod, CanSaveCommand);

            // The header's back action is redirected to the kinetics setup view, passing the
            // current group id.
            HeaderViewModel.GoBackCommand = new DelegateCommand<string>(ShowKineticsSetupView);

            // Must come after both commands exist, because the setters it calls run
            // ValidateMethod, which calls RaiseCanExecuteChanged on both.
            ResetToDefault();
        }

        private void SaveAsMethod()
        {
            var savemethodParam = new DialogParameters();
            // The dialog gets the existing names and the current name to check the new one
            // against.
            savemethodParam.Add("MethodList", new List<string>(ExistingMethodDic.Values));
            savemethodParam.Add("OriginalMethodName", MethodName);
            IDialogResult dialogResult = null;
            // The code reads dialogResult straight after the call and treats a null as a cancel, so
            // it relies on the callback having run by then.
            _dialogService.ShowMethodSaveAsDialog(savemethodParam, rel => dialogResult = rel);

            if (dialogResult?.Result != ButtonResult.OK)
            {
                return;
            }

            string newMethodName = string.Empty;
            // A missing "MethodName" result leaves the name empty, which the MethodName setter
            // then marks as not set.
            dialogResult?.Parameters.TryGetValue<string>("MethodName", out newMethodName);
            // Going through the setter applies the same truncation, sanitizing and validation as
            // typing.
            this.MethodName = newMethodName;
            // A fresh group id makes the save store a new method rather than overwrite the one
            // being edited.
            MethodGroupDataId = Guid.NewGuid();

            SaveMethod();
        }

        private bool CanSaveCommand()
        {
            return IsValid;
        }

        private void ShowKineticsSetupView(string parameter = "")
        {
            NavigationParameters p = new NavigationParameters();
            p.Add("methodID", MethodGroupDataId.ToString());
            // The setup view receives the group id as a string under the "methodID" key.
            _regionManager?.RequestNavigate("ContentRegion", "KineticsSetupView", p);
        }

        private void LoadMethodToEditor(KineticsMethodParametersInfo methodInfo, List<string> tags)
        {
            // A null method leaves the editor as it was, including any earlier state.
            if (methodInfo == null)
                return;
            // The bound collections are changed here, so the work runs on the UI dispatcher.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Resetting first clears earlier edits; the fresh group id it creates is replaced
                // by the loaded one on the next line.
                ResetToDefault();
                MethodGroupDataId = methodInfo.MethodGroupDataId;

                IsEditableOperation = true;
                MethodName = methodInfo.MethodName;
                MethodDescription = methodInfo.MethodDescription;
                if (tags != null)
                {
                    Tags = new ObservableCollection<string>(tags);
                }

                // The range is set before the wavelengths because its setter writes preset values;
                // the saved start and end then overwrite them, so a custom range keeps its own
                // numbers.
                SelectedMeasurementRangeIndex = (int)methodInfo.MeasurementRange;
                MeasurementStartWavelength = methodInfo.MeasurementStartWavelength;
                MeasurementEndWavelength = methodInfo.MeasurementEndWavelength;
                // Setting the count first lets the selector show it; the default stages it creates
                // are then cleared and replaced by copies of the saved stages, each hooked for
                // validation.
                SelectedStageNum = methodInfo.Stages.Count;

                KineticsMethodStages.Clear();
                foreach (var stage in methodInfo.Stages)
                {
                    var newStageModel = new KineticsStageObservable(stage);
                    newStageModel.PropertyChanged += KineticsStage_PropertyChanged;
                    KineticsMethodStages.Add(newStageModel);
                }

                SelectedTimeUnitIndex = (int)methodInfo.TimeUnits;

                var wavelengthsToMonitor = methodInfo.WavelengthsToMonitor;
                if (wavelengthsToMonitor != null)
                {
                    // Only the first three saved wavelengths are used, each matched to an existing
                    // item by its generated name.
                    for (int i = 0; i < _wavelengthToMonitorNum; i++)
                    {
                        string itemName = string.Format(KineticsWavelengthToMonitor.ItemNameFormat, i + 1);
                        if (WavelengthsToMonitor.Any(x => x.ItemName == itemName))
                        {
                            WavelengthsToMonitor.First(x => x.ItemName == itemName).Wavelength = wavelengthsToMonitor[i];
                        }
                    }
                }
            }));
        }

        private void SaveMethod()
        {
            // Wraps the current settings with the local creation time, the OS user name as author
            // and a copy of the tags.
            var newMethodParameters = SaveViewModelToMethodInfoObject();
            var methodData = new KineticsMethodData {
                Method = newMethodParameters,
                CreationDate = DateTime.Now,
                Author = Environment.UserName,
                Tags = new List<string>(Tags)
            };
            curMethodName = methodData.Method.MethodName;

            // Pegasus.Common.Contracts.DataEngine.IAddOrUpdateKineticsMethodEvent
            _eventAggregator.GetEvent<PubSubEvent<IAddOrUpdateKineticsMethodEvent>>().Subscribe(Handle);
            // The handler is subscribed just before this call so the result event is caught;
            // Handle removes it again.
            DataEngineClient.AddOrUpdateKineticsMethod(methodData);
        }

        private void Handle(IAddOrUpdateKineticsMethodEvent message)
        {
            try
            {
                // Only a successful result changes the editor; on failure the editor stays as it
                // was.
                if (message.IsSucceeded)
                {
                    Extensions.RunOnUI(() =>
                    {
                        methodId = message.MethodId;
                        RefreshUIAfterUpdateData();

                        // Returning to the setup view is skipped only when security is active and
                        // the policy forces kinetics methods to be signed.
                        bool bForceSignKineticsMethod = GlobalSettings.SecurityService.GetBooleanPolicyValue("options ForceSignKineticsMethod");
                        if (GlobalSettings.HasNoSecurity || !bForceSignKineticsMethod)
                        {
                            ShowKineticsSetupView();
                        }
                    });
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs whatever the outcome, so each subscription made in SaveMethod handles only
                // one event.
                _eventAggregator.GetEvent<PubSubEvent<IAddOrUpdateKineticsMethodEvent>>().Unsubscribe(Handle);
            }
        }
        /// <summary>
        /// Copies the editor state into the contract object used both for saving and for
        /// validation; the name is trimmed, and the range and time unit indices are cast to their
        /// enums.
        /// </summary>
        private KineticsMethodParametersInfo SaveViewModelToMethodInfoObject()
        {
            var stages = new List<KineticsStage>();
            if (KineticsMethodStages != null)
            {
                foreach (var stageModel in KineticsMethodStages)
                {
                    stages.Add(stageModel.ToKineticsStage());
                }
            }

            return new KineticsMethodParametersInfo()
            {
                IsValid = IsValid,
                MethodGroupDataId = MethodGroupDataId,
                MethodName = MethodName?.Trim(),
                MethodDescription = MethodDescription,
                MeasurementRange = (MeasurementRangeEnum)SelectedMeasurementRangeIndex,
                MeasurementStartWavelength = MeasurementStartWavelength,
                MeasurementEndWavelength = MeasurementEndWavelength,
                TimeUnits = (TimeUnitsEnum)SelectedTimeUnitIndex,
                WavelengthsToMonitor = WavelengthsToMonitor.Select(x => x.Wavelength).ToList(),
                Stages = stages
            };
        }

        ///security audit log
        private void RefreshUIAfterUpdateData()
        {
            string auditEvent1;
            string auditEvent2;
            // The wording depends only on EditingExistingMethod, not on whether the save created a
            // new id.
            if (EditingExistingMethod)
            {
                auditEvent1 = "Kinetics method \"" + curMethodName + "\" was modified.";

                auditEvent2 = "Kinetics method \"" + curMethodName + "\" was modified.";
            }
            else
            {
                auditEvent1 = "Kinetics method named \"" + curMethodName + "\" was created.";
                auditEvent2 = "Kinetics method named \"" + curMethodName + "\" was created.";
            }

            // The detail list holds the message, an empty entry and the message again.
            var auditDetails = new List<string> { auditEvent1, string.Empty, auditEvent1 };

            // Recorded under ModifyKineticsMethod as a successful, normal-severity event for both
            // created and modified methods.
            GlobalSettings.SecurityService.AddAuditEvent(AuditEventId.ModifyKineticsMethod, AuditEventCategory.Success, AuditEventSeverity.NORMAL, auditDetails, auditEvent2, Guid.Empty, "");
        }

        /// Reset viewmodel properties to default values
        private void ResetToDefault()
        {
            // Each setter below triggers validation; the range index is set last and applies the
            // UV preset wavelengths.
            MethodGroupDataId = Guid.NewGuid();
            MethodName = string.Empty;
            MethodDescription = string.Empty;
            SelectedStageNum = 1;
            SelectedTimeUnitIndex = 0;
            SelectedMeasurementRangeIndex = 0;
        }

        private bool _isValid;
        /// validation from core
        public bool IsValid
        {
            get => _isValid;
            set
            {
                SetProperty(ref _isValid, value);
                // Only SaveCommand is re-queried here.
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        private string _methodValidTooltip;
        public string MethodValidTooltip
        {
            get => _methodValidTooltip;
            set
            {
                _methodValidTooltip = value;
                RaisePropertyChanged(nameof(MethodValidTooltip));
            }
        }

        private string _settingsError;
        public string SettingsError
        {
            get => _settingsError;
            set => SetProperty(ref _settingsError, value);
        }
        private void ValidateMethod()
        {
            try
            {
                // The backing fields are written directly and change notifications are raised
                // together afterwards, so IsValid's setter never runs here and both save commands
                // are re-queried at the end.
                _isValid = true;
                _methodValidTooltip = "";

                var method = SaveViewModelToMethodInfoObject();

                // The core validator fills the message text through its out parameter; a name
                // clash appends one more line below.
                _isValid = MethodValidation.ValidateKineticsMethod(method, out _methodValidTooltip);

                // Example: a new method named as an existing one gets IsValid false and
                // SettingsError ending with the name in quotes followed by the already-exists
                // text.
                if (!CheckUniqueMethodName(method.MethodGroupDataId.ToString("D"), method.MethodName))
                {
                    _methodValidTooltip += "\r\n  - \"" + method.MethodName + "\" " + Strings.MethodNameAlreadyExist;
                    _isValid = false;
                }

                SettingsError = "";
                // Reads the backing field just written above.
                if (!IsValid)
                {
                    SettingsError = MethodValidTooltip;
                }

                RaisePropertyChanged(nameof(IsValid));
                RaisePropertyChanged(nameof(MethodValidTooltip));
                RaisePropertyChanged(nameof(SettingsError));

                SaveCommand.RaiseCanExecuteChanged();
                SaveAsCommand.RaiseCanExecuteChanged();
            }
            catch (Exception ex)
            {
                // On an exception the properties keep their earlier notified values.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// A new method may not reuse any stored name. An existing method may keep its own name,
        /// because only entries under a different group id count: editing id A named "X" passes,
        /// but renaming it to "Y" held by id B fails. The match is exact and case-sensitive.
        /// </summary>
        private bool CheckUniqueMethodName(string methodGroupDataId, string methodName)
        {
            if (EditingExistingMethod == false)
            {
                // new method
                return ExistingMethodDic == null ||
                       ExistingMethodDic.Values.All(i => i != methodName);
            }
            else
            {
                return ExistingMethodDic == null ||
                       !ExistingMethodDic.Any(i => i.Value == methodName && i.Key != methodGroupDataId);
            }
        }

        #region INavigationAware implementation
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this instance, so a navigation that passes no method
            // leaves the previous editor state in place.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)

        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)

        {
            NavigationParameters queryData = navigationContext.Parameters;
            // Missing keys leave null, which LoadMethodToEditor ignores for both the method and
            // the tags.
            queryData.TryGetValue("method", out KineticsMethodParametersInfo methodInfo);
            queryData.TryGetValue("tags", out List<string> methodTags);
            LoadMethodToEditor(methodInfo, methodTags);
        }

        #endregion
    }
}
