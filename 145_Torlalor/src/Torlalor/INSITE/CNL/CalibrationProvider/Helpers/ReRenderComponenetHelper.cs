/*
 * Holds the values and enable/visibility flags for one engine serial number entry, and adds a WPF
 * attached behavior that shows binding validation errors as a text box tooltip. Most properties
 * are plain field-backed accessors that raise no change notification, so a view bound to them will
 * not refresh when code changes them later. InstalledECMCode is the only property that raises
 * PropertyChanged. The view model reports validation through IDataErrorInfo, but every member of
 * that interface returns null. ValidationTooltipBehavior stands apart from the view model and
 * works on any TextBox whose bindings raise Validation.Error.
 */
using Torlalor.INSITE.CNL.CalibrationProvider.Components;
using Torlalor.INSITE.CNL.CalibrationProvider.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Web;
using System.Windows;
using System.Windows.Controls;

namespace Torlalor.INSITE.CNL.CalibrationProvider.Helpers
{
    /// <summary>
    /// IDataErrorInfo lets bindings that validate on data errors ask this object for messages;
    /// Error and the indexer both return null, so no message ever reaches the view through this
    /// interface.
    /// </summary>
    public class ManageESNViewModel : INotifyPropertyChanged, IDataErrorInfo
    {
        #region Members
        private ObservableCollection<ReasonItem> calDownloadReason_ReRenderComponenetHelperfield;
        private ReasonItem calDownloadSelectedReason_ReRenderComponenetHelperfield;
        private string engineSerialNumber_ReRenderComponenetHelperfield;
        private string tSBNumber_ReRenderComponenetHelperfield;
        private string installedECMCode_ReRenderComponenetHelperfield;               
        private bool isTSBNumberEnable_ReRenderComponenetHelperfield;
        private bool isEngineSerialNumberEnable_ReRenderComponenetHelperfield;
        private bool isCalDownloadReasonEnable_ReRenderComponenetHelperfield;
        private bool isInstalledECMCodeEnable_ReRenderComponenetHelperfield;
        /// <summary>
        /// A Visibility value rather than a bool, so it can bind directly to a control's
        /// Visibility.
        /// </summary>
        private Visibility isDeleteButtonVisible_ReRenderComponenetHelperfield;
        private string prefiX_ReRenderComponenetHelperfield;
        private int index_ReRenderComponenetHelperfield;
        #endregion Members
        #region Properties
        // To implement layout validation in ManageESN BMP #B22-28870
        public event PropertyChangedEventHandler PropertyChanged;
        public string Error { get { return null; } }
        private string PreFixText
        {
            get
            {
                return prefiX_ReRenderComponenetHelperfield;
            }

            set
            {
                prefiX_ReRenderComponenetHelperfield = value;
            }
        }
        /// <summary>
        /// List of CalDownloadReasons, This serves as the CalDownloadReason Grid Data Source.
        /// </summary>
        public ObservableCollection<ReasonItem> CalDownloadReason
        {
            get { return calDownloadReason_ReRenderComponenetHelperfield; }
            set { calDownloadReason_ReRenderComponenetHelperfield = value; }
        }

        public ReasonItem CalDownloadSelectedReason
        {
            get { return calDownloadSelectedReason_ReRenderComponenetHelperfield; }
            set { calDownloadSelectedReason_ReRenderComponenetHelperfield = value; }
        }
        public string EngineSerialNumber
        {
            get
            {
                return engineSerialNumber_ReRenderComponenetHelperfield;
            }

            set
            {
                engineSerialNumber_ReRenderComponenetHelperfield = value;
            }
        }
        public string TSBNumber
        { 
            get
            {
                return tSBNumber_ReRenderComponenetHelperfield;
            }

            set
            {
                tSBNumber_ReRenderComponenetHelperfield = value;
            }
        }

        public string InstalledECMCode
        {
            // To implement layout validation in ManageESN BMP #B22-28870
            get
            {
                return installedECMCode_ReRenderComponenetHelperfield;
            }

            set
            {
                // The literal "Select..." is stored as null, so choosing that entry leaves the
                // code unset. For example, setting "Select..." and then reading the property gives
                // null; the notification that follows lets bound controls re-read the value.
                installedECMCode_ReRenderComponenetHelperfield = value == "Select..."? null : value;
                OnPropertyChanged();
            }
        }
        public bool IsTSBNumberEnable
        {
            get
            {
                return isTSBNumberEnable_ReRenderComponenetHelperfield;
            }

            set
            {
                isTSBNumberEnable_ReRenderComponenetHelperfield = value;
            }
        }
        public bool IsEngineSerialNumberEnable
        {
            get
            {
                return isEngineSerialNumberEnable_ReRenderComponenetHelperfield;
            }

            set
            {
                isEngineSerialNumberEnable_ReRenderComponenetHelperfield = value;
            }
        }
        public bool IsCalDownloadReasonEnable
        {
            get
            {
                return isCalDownloadReasonEnable_ReRenderComponenetHelperfield;
            }

            set
            {
                isCalDownloadReasonEnable_ReRenderComponenetHelperfield = value;
            }
        }
        public bool IsInstalledECMCodeEnable
        {
            get
            {
                return isInstalledECMCodeEnable_ReRenderComponenetHelperfield;
            }

            set
            {
                isInstalledECMCodeEnable_ReRenderComponenetHelperfield = value;
            }
        }
        public Visibility IsDeleteButtonVisible
        {
            get
            {
                return isDeleteButtonVisible_ReRenderComponenetHelperfield;
            }

            set
            {
                isDeleteButtonVisible_ReRenderComponenetHelperfield = value;
            }
        }
        public int Index
        {
            get
            {
                return index_ReRenderComponenetHelperfield;
            }

            set
            {
                index_ReRenderComponenetHelperfield = value;
            }
        }

        // To implement layout validation in ManageESN BMP #B22-28870
        public string this[string columnName] => null;

        #endregion Properties

        #region Methods
        public ManageESNViewModel()
        {
            Index = 0;
        }

        public bool IsValid()
        {
            // Asks the indexer for the InstalledECMCode error and treats null or empty as valid;
            // because the indexer yields null for every column, this returns true whatever the
            // code holds.
            return string.IsNullOrEmpty(this[nameof(InstalledECMCode)]);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call does nothing when no one has subscribed. CallerMemberName
            // fills in the caller's name, so a call from the InstalledECMCode setter sends
            // "InstalledECMCode".
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Pairs an integer key with display text for the reason list; ToString returns Value, so a
        /// list control with no display path shows the text.
        /// </summary>
        public class ReasonItem
        {
            public int Key
            {
                get;
                set;
            }
            public string Value
            {
                get;
                set;
            }
            public override string ToString()
            {
                return this.Value;
            }
        }
        #endregion Methods
    }

    /// <summary>
    /// Exposes the attached bool property EnableTimedTooltip, which defaults to false; any change
    /// to it runs the EnableTimedTooltip callback, which is where the tooltip is wired up.
    /// </summary>
    public class ValidationTooltipBehavior
    {
        /// <summary>
        /// Timer For Error Message
        /// </summary>
        public static readonly DependencyProperty EnableTimedTooltipProperty =
            DependencyProperty.RegisterAttached("EnableTimedTooltip", typeof(bool),
                typeof(ValidationTooltipBehavior), new PropertyMetadata(false, EnableTimedTooltip));

        public static bool GetEnableTimedTooltip(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnableTimedTooltipProperty);
        }

        public static void SetEnableTimedTooltip(DependencyObject obj, bool value)
        {
            obj.SetValue(EnableTimedTooltipProperty, value);
        }

        private static void EnableTimedTooltip(object sender, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // Only a TextBox receiving true goes further. Setting the property to false, or
            // attaching it to another element type, does nothing, and a handler added earlier
            // stays in place.
            if (textBox == null || !(e.NewValue is bool) || !(bool)e.NewValue)
            {
                return;
            }

            Validation.AddErrorHandler(textBox, (s, args) =>
            {
                // Validation.Error is raised only for bindings that notify on validation errors.
                // An Added action puts the error content in the tooltip, and a Removed action
                // clears it, so the tooltip always shows the most recent change.
                textBox.ToolTip = args.Action == ValidationErrorEventAction.Added ? args.Error.ErrorContent : null;
            });
        }
    }
}
