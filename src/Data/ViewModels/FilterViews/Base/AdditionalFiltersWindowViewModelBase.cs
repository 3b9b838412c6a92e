/*
 * Drives a modal additional-filters dialog for a report. The values the report actually filters on
 * live in a ResultCommittingList that each subclass supplies, while the dialog's controls edit a
 * separate set of mapped fields taken from the control host. The constructor builds the host and
 * hooks tab loading, and the first ShowWindow builds the list and the window. When a tab is first
 * loaded, its fields are seeded from the list. Set copies changed field values into the list and
 * saves SFL tabs, while Cancel copies the list back into the fields. Fields and list entries are
 * paired by equal MappingKey.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Windows;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base
{
    /// <summary>
    /// TUi needs a parameterless constructor because the constructor creates the host itself with
    /// new TUi().
    /// </summary>
    public abstract class AdditionalFiltersWindowViewModelBase<TDvm, TUi> : IReportAdditionalFiltersView, IAdditionalFiltersWindowViewModel, IFilterAndReset
        where TDvm : IRFDataViewModel
        where TUi : CustomControlHostBase, new()
    {
        #region Private Field
        /// <summary>
        /// Mapped fields already seeded from the committed list. The non-SFL branch of
        /// OnAdditionalFilterViewChanged skips these, so a later tab load does not overwrite values
        /// the user has since edited. Nothing here removes entries.
        /// </summary>
        private readonly List<FilterControlMappedFieldSetting> _fcInited = new List<FilterControlMappedFieldSetting>();
        #endregion

        #region Protected Field

        protected TDvm dataViewModel;

        /// <summary>The data view model passed to the constructor.</summary>
        protected TDvm DataViewModel { get { return dataViewModel; } }

        /// <summary>
        /// Created by the constructor. It holds the filter controls and supplies the mapped field
        /// list that is compared with ResultCommittingList.
        /// </summary>
        protected TUi CustomControlHost;

        /// <summary>
        /// Taken from the host's Content, so the cast in the constructor throws if that content is
        /// not an RFAdditionalFiltersTabControl.
        /// </summary>
        protected RFAdditionalFiltersTabControl TabControl;

        /// <summary>
        /// Null until Initialize runs on the first ShowWindow. Code reached from tab events before
        /// then checks it for null.
        /// </summary>
        protected ResultCommittingList ResultCommittingList;

        /// <summary>
        /// Called once, from the first ShowWindow. Returning null makes Initialize throw
        /// ArgumentException.
        /// </summary>
        protected abstract ResultCommittingList DefineResultCommittingList();
        #endregion

        #region Constructor
        protected AdditionalFiltersWindowViewModelBase(TDvm dvm)
        {
            dataViewModel = dvm;

            CustomControlHost = new TUi();

            CustomControlHost.DataViewModel = dvm;

            // The handler is subscribed before CustomizableRoutine runs, so tab-load events raised
            // while the host builds its content are already handled.
            CustomControlHost.CustomControl.AdditionalFilterViewChanged += OnAdditionalFilterViewChanged;

            CustomControlHost.CustomizableRoutine();

            TabControl = (RFAdditionalFiltersTabControl)CustomControlHost.Content;
        }

        private void OnAdditionalFilterViewChanged(object sender, AdditionalFilterViewChangedRoutedEventArgs e)
        {
            // Only the first load of a tab seeds its fields. Revisiting a tab keeps whatever the
            // user has entered.
            if (!e.IsNewlyLoaded)
                return;

            var tabInfo = CustomControlHost.CustomControl.FilterSetControlList[e.SelectedIndex];

            var listToCheckInit = CustomControlHost.GetFilterControlMappedFieldList();

            if (e.IsSFL)
            {
                var sflWindow = tabInfo.SFLWindow;

                var mappingKey = sflWindow.GetMappingKey();
                if (mappingKey != null)
                {
                    // SingleOrDefault throws if two mapped fields share this key. With no match,
                    // the SFL tab is left unseeded.
                    var fcmf = listToCheckInit.SingleOrDefault(i => i.MappingKey.Equals(mappingKey));
                    if (fcmf != null)
                    {
                        if (ResultCommittingList == null)
                            return;

                        // Only an int sequence is copied. A null committed value, or a property of
                        // any other type, leaves the field unchanged and unrecorded.
                        var initialUsers = TryCastToEnumerableInt(ResultCommittingList.SingleOrDefault(i => i.MappingKey.Equals(mappingKey)));
                        if (initialUsers != null)
                        {
                            fcmf.Value = initialUsers;
                            _fcInited.Add(fcmf);

                            // After the field's value is replaced, the SFL window rebuilds its
                            // inactive items list from it.
                            sflWindow.ReflectInactiveItemsList();
                        }
                    }
                }
            }
            else
            {
                // Every field not yet seeded is recorded as seeded even when no committed entry
                // matches it, so each field is looked at only once.
                foreach (var fcmf in listToCheckInit)
                {
                    if (!_fcInited.Contains(fcmf) && ResultCommittingList != null)
                    {
                        var dbi = ResultCommittingList.SingleOrDefault(i => i.MappingKey.Equals(fcmf.MappingKey));
                        if (dbi != null)
                        {
                            var ds = TryCastToEnumerableInt(dbi);

                            // Example: a committed int 5 is copied as is, and a committed
                            // List<int> {3,4} is copied. An empty List<int> leaves the field's own
                            // value in place.
                            if (ds == null)
                                fcmf.Value = dbi.Value;
                            else if (ds.Count() > 0)
                                fcmf.Value = ds;
                        }

                        _fcInited.Add(fcmf);
                    }
                }
            }

            // Reached on every newly loaded tab, except when the SFL branch returns early because
            // ResultCommittingList is still null.
            CustomControlHost.CustomControl.SelectedTab.Focus();
        }
        #endregion

        #region Initialize
        private void Initialize()
        {
            if (_isIntialized)
                return;

            // The list is fetched before any window is built, so a null list throws before a
            // window exists.
            ResultCommittingList = DefineResultCommittingList();

            if (ResultCommittingList == null)
                throw new ArgumentException("ResultCommittingList is not defined!");

            // InitializeWindow must run first, because InitializeTabControl attaches the host only
            // once _windowBase is set.
            InitializeWindow();
            InitializeTabControl();

            // Set last, so a throw above leaves the view model uninitialised and the next
            // ShowWindow tries again.
            _isIntialized = true;
        }
        #endregion

        #region Show Window
        /// <summary>
        /// Hook for subclasses. It runs on every ShowWindow after Initialize, so the list and
        /// window already exist when it runs.
        /// </summary>
        protected virtual void PreShowWindow()
        {
        }

        public virtual bool? ShowWindow(IRFApplicationWindow ownerWindow)
        {
            Initialize();
            PreShowWindow();
            
            // The same window instance is shown again on later calls.
            return _windowBase.ShowDialog();
        }
        #endregion

        #region Window

        private bool _isIntialized;
        private CustomWindowBase _windowBase;

        private void InitializeWindow()
        {
            _windowBase = new RFAdditionalFiltersWindow();

            _windowBase.OnSetFilters += OnSetFilters;
            _windowBase.OnCancelFilters += OnCancelFilters;
            _windowBase.OnClosingWindow += OnWindowClosing;
        }

        /// <summary>
        /// Closing callback for the window. It returns false in every case.
        /// </summary>
        private static bool OnWindowClosing()
        {
            return false;
        }

        #endregion

        #region TabControl
        private void InitializeTabControl()
        {
            if (_windowBase != null)
                _windowBase.SetCustomControlHost(CustomControlHost);
        }

        #endregion

        #region Button Event
        /// <summary>
        /// Commits edited field values into ResultCommittingList. If the host fails validation, it
        /// returns false and commits nothing.
        /// </summary>
        private bool OnSetFilters()
        {
            try
            {
                if (!CustomControlHost.Validate())
                    return false;

                var anythingCommitted = false;

                var listToCheck = CustomControlHost.GetFilterControlMappedFieldList();

                // Null entries in the list are skipped.
                foreach (var item in ResultCommittingList)
                {
                    if (item != null)
                    {

                        var fcmf = listToCheck.SingleOrDefault(i => i.MappingKey.Equals(item.MappingKey));

                        //Chain the value changes if the item has been defined in FilterSetControlList and value is different 
                        if (fcmf != null && !item.Value.IsSame(fcmf.Value))
                        {
                            var doChainChanges = true;

                            // For int sequences, an empty selection clears the committed value to
                            // null. A non-empty selection is compared as a set, so order and
                            // repeats alone are not a change. Example: committed {1,2} and field
                            // {2,1,1} give empty Except results both ways, so nothing is
                            // committed.
                            var fcValueS = TryCastToEnumerableInt(fcmf);
                            if (fcValueS != null)
                            {
                                if (fcValueS.Count() == 0)
                                {
                                    doChainChanges = false;

                                    //Test if resultItemList has value
                                    if (item.Value != null)
                                    {
                                        item.Value = null;

                                        anythingCommitted = true;
                                    }
                                }
                                else
                                {
                                    // If the committed value is not an int sequence,
                                    // doChainChanges stays true and the field value is copied
                                    // over.
                                    var resultValueS = TryCastToEnumerableInt(item);

                                    if (resultValueS != null)
                                        doChainChanges = resultValueS.Except(fcValueS).Count() != 0 || fcValueS.Except(resultValueS).Count() != 0;
                                }
                            }

                            if (doChainChanges)
                            {
                                item.Value = fcmf.Value;

                                anythingCommitted = true;
                            }
                        }
                    }
                }

                foreach (var tab in CustomControlHost.CustomControl.FilterSetControlList.Values)
                {
                    if (tab.IsSFL)
                    {
                        // SFL tabs save their own state on every successful Set, whether or not
                        // any list value changed.
                        tab.SFLSave();
                    }
                }

                // The pre-filtering hook runs only when at least one list value changed.
                if (anythingCommitted)
                    OnSetFilters_PreFiltering();
                
                return true;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown wrapped, with the method name as the message and the
                // original exception as the inner exception.
                throw new Exception("OnSetFilters", ex);
            }
        }

        public virtual bool OnSetFilters_PreFiltering()
        {
            return true;
        }

        /// <summary>
        /// Reverts the fields to the committed values. It mirrors OnSetFilters with the direction
        /// reversed and never writes to ResultCommittingList.
        /// </summary>
        private void OnCancelFilters()
        {
            try
            {
                foreach (var tab in CustomControlHost.CustomControl.FilterSetControlList.Values)
                {
                    if (tab.IsSFL)
                    {
                        //restore inactive items to saved state
                        tab.SFLCancel();
                    }
                }

                //Revert to initial
                var listToCheck = CustomControlHost.GetFilterControlMappedFieldList();

                foreach (var item in ResultCommittingList)
                {
                    var fcmf = listToCheck.SingleOrDefault(i => i.MappingKey.Equals(item.MappingKey));

                    //Chain the value changes if the item has been defined in FilterSetControlList and value is different 
                    if (fcmf != null && !item.Value.IsSame(fcmf.Value))
                    {
                        var doChainChanges = true;

                        var resultValueS = TryCastToEnumerableInt(item);

                        if (resultValueS != null)
                        {
                            // An empty committed int sequence clears the field to null instead of
                            // copying the empty list. A non-empty one is compared as a set, as in
                            // OnSetFilters.
                            if (resultValueS.Count() == 0)
                            {
                                doChainChanges = false;

                                //Test if fcValueS has value
                                if (fcmf.Value != null)
                                {
                                    fcmf.Value = null;
                                }
                            }
                            else
                            {
                                var fcValueS = TryCastToEnumerableInt(fcmf);

                                if (fcValueS != null)
                                    doChainChanges = resultValueS.Except(fcValueS).Count() != 0 || fcValueS.Except(resultValueS).Count() != 0;
                            }
                        }

                        if (doChainChanges)
                        {
                            fcmf.Value = item.Value;
                        }
                    }
                }

                // Inactive item lists are refreshed only after the field values are restored, so
                // they are built from the reverted values.
                foreach (var tab in CustomControlHost.CustomControl.FilterSetControlList.Values)
                {
                    if (tab.IsSFL)
                    {
                        //Refresh Inactive Items List
                        tab.SFLWindow.ReflectInactiveItemsList();
                    }
                }

                // Revalidates so that the validation state matches the reverted values. The result
                // is not checked.
                CustomControlHost.Validate();
            }
            catch (Exception ex)
            {
                throw new Exception("OnCancelFilters", ex);
            }
        }

        #region Misc.
        /// <summary>
        /// Returns the value as IEnumerable&lt;int&gt; only when the item and its value are
        /// non-null and the declared property type is generic, implements IEnumerable and has int
        /// as its first type argument. Otherwise it returns null. The check uses the declared
        /// property type, not the runtime type of the value. Example: a List&lt;int&gt; property
        /// passes, while an int? property is generic but not IEnumerable, so it gives null.
        /// </summary>
        private static IEnumerable<int> TryCastToEnumerableInt(DataBindingSetting dataBindingItem)
        {
            if (dataBindingItem == null)
                return null;

            IEnumerable<int> result = null;
            if (dataBindingItem.Value != null)
            {
                var t = dataBindingItem.DataProperty.PropertyType;

                if (t.IsGenericType && t.GetInterface(typeof(IEnumerable).FullName) != null)
                {
                    var gArgType = t.GetGenericArguments();
                    if (gArgType.Length > 0)
                    {
                        if (gArgType[0].Equals(typeof(int)))
                            result = (IEnumerable<int>)dataBindingItem.Value;
                    }
                }
            }

            return result;
        }
        #endregion
        #endregion

        #region IReportAdditionalFiltersView Member
        /// <summary>
        /// Only SFL tabs are considered. The result is true when a tab's saved inactive items
        /// differ from its default or the tab has a sorting column.
        /// </summary>
        public bool HasFilters
        {
            get
            {
                foreach (var tab in CustomControlHost.CustomControl.FilterSetControlList.Values)
                {
                    if (tab.IsSFL)
                    {
                        if (!tab.SFLInactiveItemsSavedState.IsSame(tab.SFLInactiveItemsDefaultState))
                            return true;

                        if (tab.SFLSortingColumn != null)
                            return true;
                    }
                }

                return false;
            }
        }

        public bool IsValid
        {
            get
            {
                return true;
            }
        }

        public void OnFiltersReset()
        {
            return;
        }

        /// <summary>
        /// Returns true if the fields were reverted or any SFL tab reports a reset. The SFLReset
        /// call is written first in the ||, so every SFL tab is reset even after result is already
        /// true.
        /// </summary>
        public bool ResetFilters()
        {
            bool result = false;

            // Before the first ShowWindow there is no committed list to revert to, so only the SFL
            // tabs are reset.
            if (_isIntialized)
            {
                OnCancelFilters();
                result = true;
            }

            foreach (var tab in CustomControlHost.CustomControl.FilterSetControlList.Values)
            {
                if (tab.IsSFL)
                {
                    result = tab.SFLReset() || result;
                }
            }

            return result;
        }

        #endregion
    }
}
