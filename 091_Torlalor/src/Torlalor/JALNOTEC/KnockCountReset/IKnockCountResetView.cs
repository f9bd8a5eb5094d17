using System;
using Torlalor.JALNOTEC.CNL.Errors;
using VSPrinter8Lib;

namespace Torlalor.JALNOTEC.KnockCountReset
{
    /// <summary>
    /// Enum type to track which operation is successful.
    /// </summary>
    public enum ResetSuccessfulFor 
    { 
        /// <summary>
        /// Marks the knock count reset as the one that succeeded.
        /// </summary>
        KnockCount,
        /// <summary>
        /// Marks the knock derate reset as the one that succeeded.
        /// </summary>
        KnockDerate
    }

    /// <summary>
    /// Contract for the knock count reset screen. The view raises events for user actions such as
    /// reset, print, instructions and page load, and the presenter pushes values and button states
    /// back through its methods. Cylinder and bank arguments pick the grid cell, and values arrive
    /// as display strings except in ResetKnockDerateText, which takes a double. The view itself
    /// never talks to the module.
    /// </summary>
    public interface IKnockCountResetView
    {
        #region Events
        /// <summary>
        /// OnUnload Event to freeing up resources.
        /// </summary>
        event Action OnUnload;

        /// <summary>
        /// On Set Model Event to Set all the Data
        /// </summary>
        event Action<IKnockCountResetModel> SetModel;

        /// <summary>
        /// OnInit Event to Initiate all Variables 
        /// </summary>
        event Action<string, IErrorDisplay,object> OnInit;

        /// <summary>
        /// Event to print from the context menu.
        /// </summary>
        event Action OnContextMenuPrint;

        /// <summary>
        /// Print toolbar support for Feature modules
        /// </summary>
        event Action<object, string, int, VSPrinter, int> OnFeaturePrint;

        /// <summary>
        /// Event to request knock count parameter reset from ECM.
        /// </summary>
        event Action OnKnockCountReset;

        /// <summary>
        /// Event to request knock derate parameter reset from ECM.
        /// </summary>
        event Action OnKnockDerateReset;

        /// <summary>
        /// Event to show instructions dialog box.
        /// </summary>
        event Action OnShowInstructionsDialog;

        /// <summary>
        /// Event to load UI page.
        /// </summary>
        event Action OnLoadUIPage;
        #endregion


        #region Methods

        /// <summary>
        /// Set the values on the ECM screen.
        /// </summary>
        /// <param name="applicationCylinderCountA"></param>
        /// <param name="applicationCylinderCountB"></param>
        void SetApplicationCylinderCount(long applicationCylinderCountA, long applicationCylinderCountB);

        /// <summary>
        /// Event for updating the knock count in the view.
        /// </summary>
        /// <param name="cylinder"></param>
        /// <param name="bank"></param>
        /// <param name="value"></param>
        void UpdateKnockCountText(int cylinder, int bank, string value);

        /// <summary>
        /// Set the value of status message of feature.
        /// </summary>
        /// <param name="status"></param>
        void SetStatus(string status);

        /// <summary>
        /// Event to change state of knock count reset button.
        /// </summary>
        /// <param name="state"></param>
        void ChangeStateOfKnockCountResetButton(bool state);

        /// <summary>
        /// Event to change state of knock derate reset button.
        /// </summary>
        /// <param name="state"></param>
        void ChangeStateOfKnockDerateResetButton(bool state);

        /// <summary>
        /// Event to change state of AS LB button.
        /// </summary>
        /// <param name="state"></param>
        void ChangeStateOfLeftBankHKDCountButton(bool state);

        /// <summary>
        /// Event to change state of AS RB button.
        /// </summary>
        /// <param name="state"></param>
        void ChangeStateOfRightBankHKDCountButton(bool state);

        /// <summary>
        /// Function to set knock count column.
        /// </summary>
        /// <param name="cylinder"></param>
        /// <param name="bank"></param>
        /// <param name="value"></param>
        void SetKnockCountText(int cylinder, int bank, string value);

        /// <summary>
        /// Function to set HDK count column.
        /// </summary>
        /// <param name="countType">Present / Previous</param>
        /// <param name="bank"></param>
        /// <param name="value"></param>
        void SetHDKCountText(int countType, int bank, string value);

        /// <summary>
        /// Function to update HDK count column.
        /// </summary>
        /// <param name="countType">Present / Previous</param>
        /// <param name="bank"></param>
        /// <param name="value"></param>
        void UpdateHDKCountText(int countType, int bank, string value);

        /// <summary>
        /// Function to reset knock count column.
        /// </summary>
        /// <param name="cylinder"></param>
        /// <param name="bank"></param>
        /// <param name="value"></param>
        void ResetCurrentKnockCountColumn(int cylinder, int bank, string value);

        /// <summary>
        /// Function to set knock derate column.
        /// </summary>
        /// <param name="bank"></param>
        /// <param name="value"></param>
        void SetKnockDerateText(int bank, string value);

        /// <summary>
        /// Function to reset knock derate column.
        /// </summary>
        /// <param name="bank"></param>
        /// <param name="value"></param>
        void ResetKnockDerateText(int bank, double value);

        /// <summary>
        /// Function to show ECM key off message.
        /// </summary>
        void ShowKeyOffMessage();

        /// <summary>
        /// UI unload method.
        /// </summary>
        void UIUnload();

        /// <summary>
        /// Function to disable the context menu.
        /// </summary>
        void DisableContextMenu();
        
        #endregion

    }
}
