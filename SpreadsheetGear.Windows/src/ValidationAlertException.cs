/*
 * Carries the settings for an alert dialog inside an exception: caption, message, buttons, default
 * button and icon, plus a slot for the user's answer. The nested data validation subclass takes
 * each setting from the validation's alert style and error text, and uses fixed fallbacks when
 * that text is empty. SetResult stores the answer and GetResult returns it.
 */
using System;

internal abstract class ValidationAlertException : Exception
{
    internal class DataValidationException : ValidationAlertException
    {
        private SpreadsheetGear.IValidation validation;
        /// <summary>
        /// The validation is read again on every call, so each getter reflects its current
        /// settings.
        /// </summary>
        internal DataValidationException(SpreadsheetGear.IValidation A_0)
        {
            validation = A_0;
        }
        internal override string GetCaption()
        {
            string e = validation.ErrorTitle;
            // An empty title falls back to the fixed caption.
            if (e.Length > 0)
            {
                return e;
            }
            return "SpreadsheetGear";
        }
        public override string Message
        {
            get
            {
                string e = validation.ErrorMessage;
                if (e.Length == 0)
                {
                    e = "Entry does not meet user defined data validation rules.";
                }
                // Only Warning adds the question, which matches its Yes/No/Cancel buttons.
                if (validation.AlertStyle == SpreadsheetGear.ValidationAlertStyle.Warning)
                {
                    e += "\r\n\r\nContinue?";
                }
                return e;
            }
        }
        internal override AlertButtons GetButtons()
        {
            switch (validation.AlertStyle)
            {
                case SpreadsheetGear.ValidationAlertStyle.Information:
                    return AlertButtons.OKCancel;
                case SpreadsheetGear.ValidationAlertStyle.Warning:
                    return AlertButtons.YesNoCancel;
                // Stop and any unlisted style share Retry/Cancel, and also share the Error icon
                // below.
                case SpreadsheetGear.ValidationAlertStyle.Stop:
                default:
                    return AlertButtons.RetryCancel;
            }
        }
        internal override AlertDefaultButton GetDefaultButton()
        {
            switch (validation.AlertStyle)
            {
                case SpreadsheetGear.ValidationAlertStyle.Information:
                case SpreadsheetGear.ValidationAlertStyle.Stop:
                    break;
                // For Warning the second button is the default, so Yes/No/Cancel starts on No;
                // every other style starts on the first button.
                case SpreadsheetGear.ValidationAlertStyle.Warning:
                    return AlertDefaultButton.Button2;
            }
            return AlertDefaultButton.Button1;
        }
        internal override AlertIcon GetIcon()
        {
            switch (validation.AlertStyle)
            {
                case SpreadsheetGear.ValidationAlertStyle.Information:
                    return AlertIcon.Information;
                case SpreadsheetGear.ValidationAlertStyle.Warning:
                    return AlertIcon.Warning;
                case SpreadsheetGear.ValidationAlertStyle.Stop:
                default:
                    return AlertIcon.Error;
            }
        }
    }
    /// <summary>
    /// Holds the enum's default value until SetResult is called.
    /// </summary>
    private AlertResult result;
    internal abstract string GetCaption();
    internal abstract AlertButtons GetButtons();
    internal abstract AlertDefaultButton GetDefaultButton();
    internal abstract AlertIcon GetIcon();
    internal AlertResult GetResult()
    {
        return result;
    }
    internal void SetResult(AlertResult A_0)
    {
        result = A_0;
    }
}
